/*
 * Builds the career menus as prefabs stored in made under their names, and registers the wrestler
 * models in Resources under their index as text. The menus share helpers: Scroll makes a
 * ScrollRect with its content, and Episodes fills an EpisodeMenuListener's five-episode strip
 * while letting each caller wire its buttons. MapScreen and ClashScreen build the map and the
 * bracket. Locks are found by the child name Lock after each button is made, so the lock arrays
 * stay index for index with their buttons.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Host.Tables;

namespace Host
{
    /// <summary>
    /// The career's menus: the episodes, the rumble levels, the map levels, the clash tournament and
    /// the versus screen; and the wrestler models the versus screen loads by number from Resources.
    /// </summary>
    public static partial class Prefabs
    {
        /// <summary>
        /// Sets the count of both the map's level buttons and its locks, so Levels[i] and Locks[i]
        /// pair up.
        /// </summary>
        const int MapLevels = 10;

        static partial void CareerPrefabs()
        {
            made["EpisodeMenu"] = Prefab("EpisodeMenu", m =>
            {
                EpisodeMenuListener l = m.Add<EpisodeMenuListener>(null);
                // A chosen episode n selects the level, opens the map widget with n, then moves
                // on, in the order the listeners are added.
                Episodes(m, l, "Episode", (b, n) =>
                {
                    b.onClick.AddPersistentListener(l, "onClickSelectedLevel", n);
                    b.onClick.AddPersistentListener(l, "openMapWidget", n);
                    b.onClick.AddPersistentListener(l, "NextButton");
                });
                // OpenMenu receives the menu's enum name as a string, here "Rumble_Menu".
                Button(m, "RumbleButton", l, "OpenMenu", UIManager.Menus.Rumble_Menu.ToString());
                Button(m, "BackButton", l, "BackButton");
            });

            // The rumble's in-episode levels; its EpisodeMenuListener (isRumble) shows the episode
            // progress above them and moves on to the versus screen.
            made["RumbleMenu"] = Prefab("RumbleMenu", m =>
            {
                EpisodeMenuListener nav = m.Add<EpisodeMenuListener>(e => e.isRumble = true);
                Episodes(m, nav, "RumbleEpisode", (b, n) => b.onClick.AddPersistentListener(nav, "onClickSelectedLevel", n));
                RumbleEpisodeMenuManager r = m.Add<RumbleEpisodeMenuManager>(null);
                // Scroll writes the content into r.contentPanel through its out parameter, and the
                // level buttons below are parented to it.
                r.scrollRect = Scroll(m, "Levels", out r.contentPanel);
                r.images = Enumerable.Range(1, 3).Select(n =>
                {
                    // Level n calls openRumbleLevel(n), then the episode listener's NextButton;
                    // there are three levels in all.
                    Button b = Button(r.contentPanel.gameObject, "RumbleLevel" + n, r, "openRumbleLevel", n);
                    b.onClick.AddPersistentListener(nav, "NextButton");
                    Obj("Lock", b.gameObject);
                    return b.gameObject;
                }).ToArray();
                // The locks are looked up by name under each level button, so locks[i] belongs to
                // images[i].
                r.locks = r.images.Select(i => i.transform.Find("Lock").gameObject).ToArray();
                r.SelectedNow = Obj("SelectedNow", m).Add<Image>(null);
                Button(m, "BackButton", nav, "BackButton");
            });

            made["mapMenu"] = Prefab("mapMenu", MapScreen);

            made["clashModeMenu"] = Prefab("clashModeMenu", ClashScreen);

            made["VersusMenuPrefab"] = Prefab("VersusMenuPrefab", m =>
            {
                VersusMenuListener l = m.Add<VersusMenuListener>(null);
                // These are two-entry arrays of nulls; Blank.Fill, where it runs over this prefab,
                // gives each null entry a blank Image.
                Set(l, "playerAvatars", new Image[2]);
                Set(l, "enemyAvatars", new Image[2]);
                // Four places for the 3-D models, Place1 to Place4, kept as a list.
                Set(l, "Players3D", Enumerable.Range(1, 4).Select(i => Obj("Place" + i, m)).ToList());
                l.parentUI3D = Obj("Models", m);
                Button(m, "StartMatch", l, "StartMatchButtonClicked");
            });

            GameObject[] wrestlers = Many("Wrestler", WrestlerCount);
            // Model i is loaded by its number as text, so wrestler 3 is registered under "3".
            for (int i = 0; i < WrestlerCount; i++) Resources.Register(i.ToString(), wrestlers[i]);
        }

        /// <summary>The map: its level buttons with their locks; also the main menu's level-selection ZUI menu.</summary>
        static void MapScreen(GameObject m)
        {
            MapManager map = m.Add<MapManager>(null);
            CanvasManager canvas = m.Add<CanvasManager>(null);
            m.Add<LevelsOfPlayer>(null);
            map.characters = new GameObject[0, 2]; // not serialized (2-D); OnEnable sizes it
            map.scrollRect = Scroll(m, "Map", out map.contentPanel);
            map.locksContainer = Obj("Locks", m);
            // Level n calls the CanvasManager's OpenLevel(n) and then the map's NextButton; its
            // Mask child sits under the button.
            map.Levels = Enumerable.Range(1, MapLevels).Select(n =>
            {
                Button b = Button(map.contentPanel.gameObject, "Level" + n, canvas, "OpenLevel", n);
                b.onClick.AddPersistentListener(map, "NextButton");
                Obj("Mask", b.gameObject);
                return b.gameObject;
            }).ToArray();
            // Unlike the episodes' locks, the map's locks are siblings under one Locks container,
            // matched to the levels only by position.
            map.Locks = Enumerable.Range(1, MapLevels).Select(n => Obj("Lock" + n, map.locksContainer)).ToArray();
            map.tlcImage = Obj("TLC", m);
            map.selectionPointer = Obj("SelectionPointer", m);
            Button(m, "BackButton", map, "BackButton");
        }

        /// <summary>The clash tournament's bracket; also the main menu's clash ZUI menu.</summary>
        static void ClashScreen(GameObject m)
        {
            ClashModeMenuListener l = m.Add<ClashModeMenuListener>(null);
            // A bracket slot holds two Image children, A and B.
            GameObject Slot(string name) { GameObject s = Obj(name, m); Obj("A", s).Add<Image>(null); Obj("B", s).Add<Image>(null); return s; }
            GameObject[] Slots(string name, int count) => Enumerable.Range(1, count).Select(i => Slot(name + i)).ToArray();
            // Eight round-of-sixteen slots, then four, four and two slots, then one winner slot.
            l.S16 = Slots("S16_", 8);
            l.qualifiers = Slots("Quarter", 4);
            l.semiFinalist = Slots("Semi", 4);
            l.Finalist = Slots("Final", 2);
            l.Winner = Slot("Winner");
            l.WinnerLabel = Label(m, "WinnerLabel");
            // Unity's serializer gives each entry of a serialized array of a plain class an instance.
            l.myselectedTeams = Enumerable.Range(0, 16).Select(_ => new ClashModeMenuListener.MySelectedTeams()).ToArray();
            l.defaultColor = Color.grey;
            l.nextBtn = Button(m, "NextButton", l, "NextButton").gameObject;
            l.restartButton = Button(m, "RestartButton", l, "RestartTournament").gameObject;
            Button(m, "BackButton", l, "BackButton");
        }

        /// <summary>EpisodeMenuListener's strip: five episodes with their locks, the progress bar and the marker.</summary>
        static void Episodes(GameObject m, EpisodeMenuListener l, string name, System.Action<Button, int> wire)
        {
            l.scrollRect = Scroll(m, name + "s", out l.contentPanel);
            l.episodesObjects = Enumerable.Range(1, 5).Select(n =>
            {
                // The button is made with no target or method; wire adds the calls for episode n.
                Button b = Button(l.contentPanel.gameObject, name + n, null, null);
                wire(b, n);
                Obj("Lock", b.gameObject);
                return b.gameObject;
            }).ToArray();
            l.gameObjectlocks = l.episodesObjects.Select(e => e.transform.Find("Lock").gameObject).ToArray();
            l.progressBar = Obj("ProgressBar", m).Add<Image>(null);
            l.SelectedNow = Obj("SelectedNow", m).Add<Image>(null);
        }

        static ScrollRect Scroll(GameObject parent, string name, out RectTransform content)
        {
            ScrollRect s = Obj(name, parent).Add<ScrollRect>(null);
            // The cast holds only if the child Obj makes carries a RectTransform.
            content = s.content = (RectTransform)Obj("Content", s.gameObject).transform;
            return s;
        }

    }
}
