/*
 * Builds the game's prefabs in code into one shared table keyed by name, then wires the menus
 * asset from that table. Create has to run first. It clears the table and builds the menu screens
 * and each area's prefabs. It then gives every PrefabsContainer field still missing a blank
 * prefab, and registers each menu with its next, previous and shared menus by looking names up in
 * the table. Fill later copies those entries into a scene's PrefabsContainer, adding numbered
 * arrays that reuse table entries. Sounds builds the audio list apart from the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Host.Tables;

namespace Host
{
    /// <summary>
    /// The prefab table: each prefab the scripts instantiate (PrefabsContainer's fields, the
    /// MenusContainer asset's menus, what Resources.Load asks for), built once a launch.
    /// </summary>
    public static partial class Prefabs
    {
        /// <summary>
        /// Stays null until Create has run.
        /// </summary>
        public static MenusContainer Menus;
        /// <summary>
        /// Keys are PrefabsContainer field names or numbered names such as "Wrestler0". Create,
        /// Fill, Many and the area builders all read and write this table.
        /// </summary>
        internal static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
        /// <summary>
        /// Sizes the wrestler, avatar and full-body avatar arrays alike, so index i means the same
        /// wrestler in each.
        /// </summary>
        public const int WrestlerCount = 12;

        public static void Create()
        {
            // Clearing first lets a second Create rebuild everything, not mix new prefabs with old
            // ones.
            made.Clear();
            made["MainMenuPrefab"] = MainMenu();
            made["HeaderManu"] = Header();
            made["AlertMenu"] = Alert();
            made["LoadingMenu"] = Prefab("LoadingMenu", m => m.Add<LoadingMenuManager>(null));
            made["AdController"] = Prefab("AdController", m => m.Add<AdController>(null), false);
            Wrestlers();
            SelectionPrefabs();
            CareerPrefabs();
            MatchPrefabs();
            ArenaPrefabs();
            // Any container field no builder above filled gets an empty prefab under its own name.
            // This must come before the M calls, whose lookups throw KeyNotFoundException on a
            // missing name.
            foreach (FieldInfo f in ContainerFields())
                if (!made.ContainsKey(f.Name)) made[f.Name] = Prefab(f.Name, _ => { });
            Menus = ScriptableObject.CreateInstance<MenusContainer>();
            Menus.firstMenu = UIManager.Menus.Main_Menu;
            Menus.Menus = new List<MenuItems>();
            var none = UIManager.Menus.None;
            // The menu's position in Menus.Menus follows the order of these calls: Main_Menu is 0
            // and Clashmode_Menu is 3.
            void M(UIManager.Menus menu, string prefab, UIManager.Menus next, UIManager.Menus previous, UIManager.Menus shared) =>
                Menus.Menus.Add(new MenuItems { menuName = menu.ToString(), MenuPrefab = made[prefab], menu = menu, nextMenu = next, previosMenu = previous, sharedMenu = shared });
            M(UIManager.Menus.Main_Menu, "MainMenuPrefab", UIManager.Menus.Episode_Menu, UIManager.Menus.Main_Menu, UIManager.Menus.Header);
            M(UIManager.Menus.Episode_Menu, "EpisodeMenu", UIManager.Menus.Level_Selection, UIManager.Menus.Main_Menu, UIManager.Menus.Header);
            M(UIManager.Menus.Player_Selection, "PlayerSelectionMenuPrefab", UIManager.Menus.Main_Menu, UIManager.Menus.Main_Menu, UIManager.Menus.Header);
            M(UIManager.Menus.Clashmode_Menu, "clashModeMenu", UIManager.Menus.Versus_Menu, UIManager.Menus.Main_Menu, UIManager.Menus.Header);
            M(UIManager.Menus.Level_Selection, "mapMenu", UIManager.Menus.Versus_Menu, UIManager.Menus.Episode_Menu, UIManager.Menus.Header);
            M(UIManager.Menus.Versus_Menu, "VersusMenuPrefab", none, UIManager.Menus.Level_Selection, UIManager.Menus.Header);
            M(UIManager.Menus.Pause, "PauseMenu", none, none, none);
            M(UIManager.Menus.Settings, "SettingsMenu", none, UIManager.Menus.Main_Menu, UIManager.Menus.Header);
            M(UIManager.Menus.Level_Complete, "QuickMatchEndMenuManager", none, none, none);
            M(UIManager.Menus.AlertMenu, "AlertMenu", none, none, none);
            M(UIManager.Menus.Header, "HeaderManu", none, none, none);
            // Built under the name "Rumble_Menu" but stored as "RumbleMenu", and only when no area
            // builder already made one.
            if (!made.ContainsKey("RumbleMenu")) made["RumbleMenu"] = Prefab("Rumble_Menu", _ => { });
            M(UIManager.Menus.Rumble_Menu, "RumbleMenu", UIManager.Menus.Versus_Menu, UIManager.Menus.Episode_Menu, UIManager.Menus.Header);
        }

        // Each area's prefabs, in its own file: they put what they build into `made`, under the
        // PrefabsContainer field's name where there is one.
        static partial void SelectionPrefabs();
        static partial void CareerPrefabs();
        static partial void MatchPrefabs();

        /// <summary>
        /// Only fields typed exactly GameObject qualify, so array fields such as Wrestlers are
        /// skipped here and filled in Fill instead.
        /// </summary>
        static IEnumerable<FieldInfo> ContainerFields() =>
            typeof(PrefabsContainer).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetCustomAttribute<HideInInspector>() == null);

        /// <summary>Gives the PrefabsContainer in a scene its prefabs; a prefab no table builds yet is a blank one.</summary>
        public static void Fill(PrefabsContainer p)
        {
            // Indexes made directly, so it throws if Create has not run.
            foreach (FieldInfo f in ContainerFields()) f.SetValue(p, made[f.Name]);
            p.Wrestlers = Many("Wrestler", WrestlerCount);
            p.HitEffects = Many("HitEffect", 2);
            p.mainPlayerPrefab = Many("MenuPlayer", 3);
            // New sprites are made on each call, unlike the prefab arrays, which come from the
            // table.
            p.playerAvatars = Enumerable.Range(0, WrestlerCount).Select(i => new Sprite { name = "Avatar" + i }).ToArray();
            p.playerFullBodyAvatars = Enumerable.Range(0, WrestlerCount).Select(i => new Sprite { name = "FullBody" + i }).ToArray();
        }

        /// <summary>
        /// Yields count prefabs named name0 to name(count-1). For Many("HitEffect", 2) that is
        /// HitEffect0 and HitEffect1. An existing entry is reused, and a missing one is built blank
        /// and cached, so repeated Fill calls hand out the same objects.
        /// </summary>
        static GameObject[] Many(string name, int count) => Enumerable.Range(0, count).Select(i =>
        {
            string key = name + i;
            if (!made.TryGetValue(key, out GameObject g)) made[key] = g = Prefab(key, _ => { }, false);
            return g;
        }).ToArray();

        /// <summary>The AudioManager's sounds: music and effects by the names the scripts play.</summary>
        public static List<Sound> Sounds()
        {
            // Each sound holds a single clip. Looping music gets length 120 and a one-shot effect
            // gets length 1.
            Sound S(string name, Sound.SoundCategories category, bool loop) => new Sound
            {
                soundName = name, soundCategories = category,
                sounds = new List<Sound.soundSpec> { new Sound.soundSpec { clip = new AudioClip { name = name, length = loop ? 120 : 1 }, loop = loop } }
            };
            var music = new[] { "MainMenu", "EntranceMusic", "Gameplay", "EndMatch", "Crowd" };
            var effects = new[] { "ButtonClick", "BellSound", "Death", "RightPunch", "WeaponHit", "Pin" };
            // Gives 11 sounds: the five music tracks first, then the six effects.
            return music.Select(n => S(n, Sound.SoundCategories.Music, true)).Concat(effects.Select(n => S(n, Sound.SoundCategories.Sound, false))).ToList();
        }

        static GameObject MainMenu() => Prefab("Main_Menu", m =>
        {
            MainMenuListener l = m.Add<MainMenuListener>(null);
            Button play = Button(m, "PlayButton", l, "CheckTutorial");
            // A second persistent listener on the same button. It is added after CheckTutorial, so
            // it runs after it on a click.
            play.onClick.AddPersistentListener(l, "CheckAndOpenMenu");
            l.playButton = play.gameObject;
            l.soundButton = Button(m, "SoundButton", l, "gameSoundOnOff").GetComponent<Image>();
            l.vibrationIcon = Button(m, "VibrationButton", l, "VibrateOnOff", true).GetComponent<Image>();
            l.beltButton = Button(m, "BeltButton", l, "BeltMode").gameObject;
            l.beltButton.GetComponent<Button>().onClick.AddPersistentListener(l, "OpenMenu", UIManager.Menus.Versus_Menu.ToString());
            l.careerButton = Button(m, "CareerButton", l, "OpenMenu", UIManager.Menus.Episode_Menu.ToString()).gameObject;
            l.playerButtons = Button(m, "PlayerSelectionButton", l, "OpenMenu", UIManager.Menus.Player_Selection.ToString()).gameObject;
            // Index 3 is the fourth M call in Create (Clashmode_Menu). Reordering those calls
            // changes which menu this button opens.
            Button(m, "ClashButton", l, "OpenMenu", 3); // by its index in the menus asset
            l.moreButton = Button(m, "MoreGamesButton", l, "moreGamesButtonClicked").gameObject;
            Button(m, "YoutubeButton", l, "openYoutubeChannel");
            Button(m, "FreeCoinsButton", l, "showRewardedVideo");
            Button(m, "RestoreButton", l, "RestorePurchase");
            l.MenuPlayers = Obj("MenuPlayers", m);
            // The menu's camera (back from the combo screen it glides from the combo view to its
            // own) and the current player shown at twice size on its spot.
            GameObject cam = Obj("MenuCamera", m);
            cam.transform.position = new Vector3(0, 1, -5);
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraAdjustments>();
            GameObject current = Obj("CurrentPlayer", m);
            // The spot is a child of CurrentPlayer, placed at x = -2.
            current.Add<MainMenuCurrentPlayer>(c => { c.pos = Obj("Spot", current).transform; c.pos.position = new Vector3(-2, 0, 0); });
            SelectionMenus(m, Obj("ZUI", m).Add<ZUIManager>(null));
            // The screens the main menu reopens after a clash or map match (CheckAndOpenMenu).
            l.ClashModeMenu = Obj("ClashModeMenu", m, active: false).Add<Menu>(null);
            ClashScreen(l.ClashModeMenu.gameObject);
            l.levelSelectionMenu = Obj("LevelSelectionMenu", m, active: false).Add<Menu>(null);
            MapScreen(l.levelSelectionMenu.gameObject);
        });

        static GameObject Header() => Prefab("Header", h =>
        {
            HeaderMenuListener l = h.Add<HeaderMenuListener>(null);
            h.tag = "Header";
            l.coinsLabel = Label(h, "Coins");
            InputField field = Obj("NameField", h).Add<InputField>(null);
            // The input field and the listener share one label, so the name the field shows is the
            // one the listener reads when SubmitMyName runs on end of edit.
            l.playerName = field.textComponent = Label(field.gameObject, "PlayerName");
            field.onEndEdit.AddPersistentListener(l, "SubmitMyName");
            l.sp_soundon = new Sprite { name = "SoundOn" };
            l.sp_soundoff = new Sprite { name = "SoundOff" };
            l.soundButton = Button(h, "SoundButton", l, "gameSoundOnOff").gameObject;
            // The button starts on the sound-on sprite.
            l.soundButton.GetComponent<Image>().sprite = l.sp_soundon;
            Button(h, "ProfileButton", l, "updateProfileButtonClicked");
        });

        static GameObject Alert() => Prefab("AlertMenu", a =>
        {
            AlertMenuListener l = a.Add<AlertMenuListener>(null);
            l.okButton = Button(a, "OkButton", l, "OkButton").transform as RectTransform;
            l.adsButton = Button(a, "AdsButton", l, "WatchVideo").transform as RectTransform;
            // starsImage[0] is Star1 and passes 1 to Rate, up to starsImage[4], which passes 5.
            l.starsImage = Enumerable.Range(1, 5).Select(i => Button(a, "Star" + i, l, "Rate", i).GetComponent<Image>()).ToArray();
        });
    }
}
