/*
 * Registers the selection, dialog, profile and menu-player prefabs in made under their own names,
 * and builds the main menu's combo, carousel, team, entrance and daily-challenge sections from the
 * same builders. Each builder creates children with Obj, adds the game's components, and wires
 * buttons as persistent listeners to methods named by string, often with a fixed index. Fields
 * named by string go through Set, which reaches non-public ones too. Carousel and TeamList share
 * TeamSlots for the five team slot buttons.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MalbersAnimations.Selector;
using UnityEngine;
using UnityEngine.UI;
using static Host.Tables;

namespace Host
{
    // The selection screens, coin and rate-us dialogs, the profile panel and the main menu's
    // wrestler; the combos, carousel, team list, entrance and daily challenge sit in the main menu
    // as ZUI menus and a panel (SelectionMenus).
    public static partial class Prefabs
    {
        static partial void SelectionPrefabs()
        {
            made["PlayerSelectionMenuPrefab"] = Prefab("PlayerSelectionMenuPrefab", Grid);
            made["EntranceSelectionMenu"] = Prefab("EntranceSelectionMenu", e => Entrance(e));
            // This prefab is built with ui false, so the menu player and its wrestlers get plain
            // Transforms rather than RectTransforms.
            made["MenuPlayer0"] = Prefab("MenuPlayer0", p =>
            {
                p.Add<SetupMyPlayerScript>(s =>
                {
                    // Wrestler children are numbered from 1. With a WrestlerCount of 3 the array
                    // holds Wrestler1, Wrestler2 and Wrestler3, so index i holds wrestler i + 1.
                    s.Players = Enumerable.Range(1, WrestlerCount).Select(i => Obj("Wrestler" + i, p)).ToArray();
                    // Every public Material field gets its own empty material named after the
                    // field, so none of them is left unset.
                    foreach (FieldInfo f in s.GetType().GetFields().Where(f => f.FieldType == typeof(Material)))
                        f.SetValue(s, new Material((Shader)null) { name = f.Name });
                });
                // The team's second wrestler beside the first, in the menu controller's idle.
                Obj("Sec_Player_Menu", p).Add<SecondaryPlayerInstantiationScript>(s => { s.playerPosition = new Vector3(1.5f, 0, 0); s.playerScale = Vector3.one; });
            }, false);
            made["InsufficientAmountDialogue"] = Prefab("InsufficientAmountDialogue", d =>
            {
                var l = d.Add<InsufficientAmountDialogListener>(null);
                l.alertBoxBody = Obj("Body", d);
                l.neededCoinsLabel = Label(l.alertBoxBody, "NeededCoins");
                // The close button sits under Body and its GameObject is kept. The watch-video
                // button is wired to Watch_Video but is stored in no field.
                l.closeButton = Button(l.alertBoxBody, "CloseButton", l, "closeButtonClicked").gameObject;
                Button(l.alertBoxBody, "WatchVideoButton", l, "Watch_Video");
            });
            made["AlertDialogue"] = Prefab("AlertDialogue", a =>
            {
                var l = a.Add<AlertDialogManager>(null);
                l.descriptionLabel = Label(a, "Description");
                l.closeButton = Button(a, "CloseButton", l, "closeButtonClicked").gameObject;
                Button(a, "OkButton", l, "okButtonClicked");
            });
            made["RateUsDialogue"] = Prefab("RateUsDialogue", r =>
            {
                var l = r.Add<RateUsMenuListener>(null);
                Button(r, "RateNowButton", l, "RateNowButtonClicked");
                Button(r, "LaterButton", l, "LaterButtonClicked");
            });
            made["ComboSelectionMenu"] = Prefab("ComboSelectionMenu", c => Combos(c));
            made["InventoryComboItem"] = Prefab("InventoryComboItem", it =>
            {
                var item = it.Add<InventoryItem>(null);
                item.name = Label(it, "Name");
                Label(Button(it, "RemoveButton", item, "RemoveCombo").gameObject, "RemoveLabel", "Remove");
                item.counts = Label(it, "Count");
            });
            made["PopupVideoAd"] = Prefab("PopupVideoAd", p =>
            {
                var l = p.Add<PopupVideoAdManager>(null);
                Button(p, "WatchButton", l, "WatchVideo");
                Button(p, "CloseButton", l, "CloseButton");
            });
            // The profile panel's show clip fills it in (its events call OnShow and LoadGymValues).
            var show = new RuntimeAnimatorController
            {
                name = "ProfileMenu", defaultState = "Show", states = new[] {
                    new RuntimeAnimatorController.State { name = "Show", length = 0.3f, next = "Shown", events = new[] {
                        new AnimationEvent { time = 0.01f, functionName = "OnShow" }, new AnimationEvent { time = 0.01f, functionName = "LoadGymValues" } } },
                    new RuntimeAnimatorController.State { name = "Shown", loop = true } }
            };
            made["PlayerProfileMenu"] = Prefab("PlayerProfileMenu", p =>
            {
                // Animation events reach components on the Animator's own object, so
                // SetupMyPlayerValues must stay on this object for the show clip's OnShow and
                // LoadGymValues calls to find it.
                p.Add<Animator>(a => a.runtimeAnimatorController = show);
                var v = p.Add<SetupMyPlayerValues>(null);
                Button(p, "GymButton", v, "playerGymButton");
                Button(p, "EditButton", v, "editPlayerButton");
            });
        }

        /// <summary>The main menu's ZUI menus (combos, carousel, team list, entrance) with the buttons that open them, and the daily challenge.</summary>
        static void SelectionMenus(GameObject m, ZUIManager zui)
        {
            // Open adds a Menu component to the menu and wires the button to ZUIManager.OpenMenu
            // with that Menu as the fixed argument, so each button opens its own menu.
            Button Open(string button, GameObject menu) => Button(m, button, zui, "OpenMenu", menu.Add<Menu>(null));
            GameObject combos = Obj("CombosMenu", m, active: false), carousel = Obj("PlayersMenu", m, active: false),
                team = Obj("TeamMenu", m, active: false), entrance = Obj("EntranceMenu", m, active: false);
            Combos(combos);
            Open("CombosButton", combos);
            Open("PlayersButton", Carousel(carousel));
            // The team button gets a second listener after OpenMenu: the team list's
            // ShowLocks_OnLockedItems. Persistent listeners run in the order they were added.
            Open("TeamButton", team).onClick.AddPersistentListener(TeamList(team), "ShowLocks_OnLockedItems");
            Entrance(entrance);
            Open("EntranceButton", entrance);
            DailyRewardsScript d = Obj("DailyChallenge", m).Add<DailyRewardsScript>(null);
            d.dailyChallengeButton = Button(d.gameObject, "ChallengeButton", d, "playDailyChallengeButton").gameObject;
            d.remainingTime = Label(d.gameObject, "RemainingTime");
        }

        // The grid: six primary (even fighters) and six secondary (odd fighters) slots, each with a lock.
        static void Grid(GameObject g)
        {
            PlayerSelectionMenu s = g.Add<PlayerSelectionMenu>(null);
            MenuEvents events = g.Add<MenuEvents>(null);
            foreach (string side in new[] { "primary", "secondary" })
            {
                var slots = new List<GameObject>();
                var locks = new List<GameObject>();
                for (int i = 0; i < 6; i++)
                {
                    // Buttons are named primary0 to primary5 and secondary0 to secondary5, and
                    // each passes its index to PrimaryPlayer or SecondaryPlayer. Each button gets
                    // a Lock child, so slot i and lock i share an index.
                    GameObject b = Button(g, side + i, s, side == "primary" ? "PrimaryPlayer" : "SecondaryPlayer", i).gameObject;
                    slots.Add(b);
                    locks.Add(Obj("Lock", b));
                }
                // The field names are built from side, giving primaryPlayers, primaryLocks,
                // secondaryPlayers and secondaryLocks. If the component lacks a name, GetField
                // returns null and Set throws.
                Set(s, side + "Players", slots);
                Set(s, side + "Locks", locks);
            }
            // The 3D wrestlers are numbered from 0, Wrestler3D0 to Wrestler3D(WrestlerCount - 1),
            // unlike the 1-based names elsewhere in these menus.
            Set(s, "Players3D", Enumerable.Range(0, WrestlerCount).Select(i => Obj("Wrestler3D" + i, g)).ToList());
            Set(s, "primaryBuyButton", Button(g, "PrimaryBuyButton", s, "BuyPlayerPrimary").gameObject);
            Set(s, "secondaryBuyButton", Button(g, "SecondaryBuyButton", s, "BuySecondary").gameObject);
            Set(s, "unlockAllButton", Button(g, "UnlockAllButton", s, "IAP_UnlockAllCharacters").gameObject);
            Set(s, "nextButton", Button(g, "NextButton", events, "NextButton").gameObject);
        }

        // The carousel: the selector's items are named by 1-based wrestler number, each with its lock.
        static GameObject Carousel(GameObject c)
        {
            PlayerSelectionManager s = c.Add<PlayerSelectionManager>(null);
            PlayerLockManager locks = c.Add<PlayerLockManager>(null);
            s.controller = Obj("Selector", c).Add<SelectorController>(null);
            // On each focus change the selector calls UpdateGymValues first and
            // CheckForLockedPlayers second, in the order they are added.
            s.controller.OnFocusChanged.AddPersistentListener(s, "UpdateGymValues");
            s.controller.OnFocusChanged.AddPersistentListener(s, "CheckForLockedPlayers");
            for (int i = 1; i <= WrestlerCount; i++)
            {
                // Items are named by bare number, 1 to WrestlerCount. The same transform goes into
                // the lock manager's Players, so Players[k] and Locks[k] both belong to wrestler k
                // + 1. The locks sit under the carousel, not under the items.
                Transform item = Obj("" + i, s.controller.gameObject).transform;
                s.controller.Items.Add(item);
                locks.Players.Add(item);
                locks.Locks.Add(Obj("Lock" + i, c).transform);
            }
            s.PlayersButton = TeamSlots(c, s);
            s.selectButton = Button(c, "SelectButton", s, "SelectedPlayer").gameObject;
            s.purchaseButton = Button(c, "PurchaseButton", s, "PurchaseItem").gameObject;
            s.unlockAllButton = Button(c, "UnlockAllButton", s, "IAP_UnlockAllCharacters").gameObject;
            Button(c, "BackButton", s, "BackButtonClicked");
            s.txtAlreadySelected = Label(c, "AlreadySelected");
            s.playerPrice = Label(c, "Price");
            return c;
        }

        // The list: one entry a wrestler (avatar, lock icon, price tag), then the team's slots.
        static PlayerSelectionListener TeamList(GameObject t)
        {
            PlayerSelectionListener l = t.Add<PlayerSelectionListener>(null);
            l.scrollRect = Obj("Scroll", t).Add<ScrollRect>(null);
            // The cast holds only if Content got a RectTransform. Obj gives it one when Scroll's
            // transform is a RectTransform, and Scroll gets one in turn when the team menu's is.
            // With a plain Transform anywhere in that chain, the cast throws.
            l.contentPanel = (RectTransform)Obj("Content", l.scrollRect.gameObject).transform;
            l.players = Enumerable.Range(1, WrestlerCount).Select(n =>
            {
                // Entry buttons pass the 1-based wrestler number to SelectPlayer. Each gets
                // Avatar, Lock and PriceTag as its children 0, 1 and 2.
                GameObject p = Button(l.contentPanel.gameObject, "Wrestler" + n, l, "SelectPlayer", n).gameObject;
                Obj("Avatar", p); Obj("Lock", p); Obj("PriceTag", p);
                return p;
            }).ToArray();
            l.PlayersButton = TeamSlots(t, l);
            Button(t, "BuyButton", l, "PurchaseItem");
            Button(t, "BackButton", l, "BackButtonClicked");
            return l;
        }

        // A team slot button a team member (at most five); its avatar image is the grandchild.
        static GameObject[] TeamSlots(GameObject parent, Object target) => Enumerable.Range(0, 5).Select(i =>
        {
            // Slots are numbered 0 to 4 and pass their index to ChangePlayer. The Image sits on
            // Avatar under Frame, two levels below the button; the button's own Image is its
            // target graphic.
            GameObject b = Button(parent, "Slot" + i, target, "ChangePlayer", i).gameObject;
            Obj("Avatar", Obj("Frame", b)).Add<Image>(null);
            return b;
        }).ToArray();

        static EntranceMenuManager Entrance(GameObject e)
        {
            EntranceMenuManager s = e.Add<EntranceMenuManager>(null);
            e.Add<AudioSource>(a => a.playOnAwake = false);
            Obj("CameraTarget", Obj("EntranceTarget", e, tag: "EntranceTarget"));
            for (int i = 0; i < 5; i++)
            {
                // Five car spots run along x and five bike spots along z, all at unit scale. Index
                // i gives (i, 0, 0) and (0, 0, -i), so x runs from 0 to 4 and z from 0 to -4.
                s.carPlayersTransform.Add(new EntranceMenuManager.PlayersTransform { position = new Vector3(i, 0, 0), scale = Vector3.one });
                s.bikePlayersTransform.Add(new EntranceMenuManager.PlayersTransform { position = new Vector3(0, 0, -i), scale = Vector3.one });
            }
            ChangeEntranceMenuTexture preview = Obj("Preview", e, ui: true).Add<RawImage>(null).gameObject.Add<ChangeEntranceMenuTexture>(null);
            GameObject Choice(string mode, string method)
            {
                // Each choice stores a 512 by 512 render texture with a 16-bit depth buffer in the
                // preview field named from the mode in lower case. For example, Dance sets
                // danceTexture, and its button then calls SetDanceTexture.
                Set(preview, mode.ToLower() + "Texture", new RenderTexture(512, 512, 16) { name = mode });
                Button b = Button(e, mode + "Button", s, method);
                // The button's first listener selects the entrance on the manager, and its second
                // switches the preview texture.
                b.onClick.AddPersistentListener(preview, "Set" + mode + "Texture");
                return b.gameObject;
            }
            s.danceButton = Choice("Dance", "SelectDancesEntrance");
            s.carButton = Choice("Car", "SelectCarEntrance");
            s.bikeButton = Choice("Bike", "SelectBikeEntrance");
            Button(e, "DoneButton", s, "DoneButton");
            return s;
        }

        // The combo menu: fifteen combos (each with its lock), the two preview fighters, the
        // inventory (child 0 a header, then the items) and the tutorial overlay.
        static void Combos(GameObject c)
        {
            ComboSelectionMenuManager s = c.Add<ComboSelectionMenuManager>(null);
            // Player and enemy share this one controller. It loops Idle and has Attack and Impact
            // states tied to the Attack_ and Impact_ conditions, each two seconds long.
            var preview = new RuntimeAnimatorController
            {
                name = "ComboPreview", defaultState = "Idle", states = new[] {
                    new RuntimeAnimatorController.State { name = "Idle", loop = true },
                    new RuntimeAnimatorController.State { name = "Attack", condition = "Attack_", length = 2f },
                    new RuntimeAnimatorController.State { name = "Impact", condition = "Impact_", length = 2f } }
            };
            s.player1 = Obj("Player", c).Add<Animator>(a => a.runtimeAnimatorController = preview).transform;
            Obj("ComboTarget", c, tag: "ComboTarget").transform.position = new Vector3(2, 1, -2); // the camera's combo view
            // The player stays at the origin, and the enemy is placed at (0, 0, 3) through its
            // Animator's transform inside the init.
            s.player2 = Obj("Enemy", c).Add<Animator>(a => { a.runtimeAnimatorController = preview; a.transform.position = new Vector3(0, 0, 3); }).transform;
            s.combosPanel = Obj("CombosPanel", c);
            s.combosPanel.Add<Animator>(null);
            s.combosContainer = Obj("CombosContainer", s.combosPanel);
            // Fifteen combo buttons, Combo0 to Combo14, pass their index to Attack. ComboLock0 to
            // ComboLock14 match them by index, and each lock has a Level label.
            for (int i = 0; i < 15; i++) Label(Button(s.combosContainer, "Combo" + i, s, "Attack", i).gameObject, "Label");
            s.Locks = Enumerable.Range(0, 15).Select(i => { GameObject l = Obj("ComboLock" + i, c); Label(l, "Level"); return l; }).ToArray();
            s.addToInventoryButton = Button(s.combosPanel, "AddButton", s, "BuyCombo").gameObject;
            s.priceDisplayer = Label(s.combosPanel, "Price", "100").gameObject;
            s.myInventory = Obj("Inventory", c);
            s.myInventory.Add<Animator>(null);
            s.inventoryContainer = Obj("InventoryContainer", s.myInventory);
            Label(s.inventoryContainer, "Header", "My Combos");
            s.startMatchButton = Button(c, "StartMatchButton", s, "StartMatch").gameObject;
            s.startMatchButton.Add<Animator>(null);
            s.showCombosButton = Button(c, "ShowCombosButton", s, "ShowCombos").gameObject;
            s.showInventoryButton = Button(c, "ShowInventoryButton", s, "ShowInventory").gameObject;
            Button(c, "BackButton", s, "BackButton");
            s.OnCombosShown = new UnityEngine.Events.UnityEvent();
            s.OnCombosHide = new UnityEngine.Events.UnityEvent();
            s.colorforSelected = Color.yellow;
            GameObject tutorial = s.combosTutorialManager = Obj("ComboTutorial", c);
            // The tutorial's init reads the manager's combosContainer, addToInventoryButton,
            // inventoryContainer, priceDisplayer and combosPanel, so it must stay after those
            // assignments.
            tutorial.Add<ComboTutorialManager>(t =>
            {
                t.combosContainer = s.combosContainer;
                t.addButton = s.addToInventoryButton;
                t.itemsContainer = s.inventoryContainer;
                t.priceDisplayer = s.priceDisplayer;
                t.originToMoveTo = s.combosPanel;
                t.tutorialPanel = Obj("TutorialPanel", tutorial);
                t.descriptionText = Label(t.tutorialPanel, "Description");
            });
        }

    }
}
