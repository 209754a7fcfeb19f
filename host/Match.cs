/*
 * Builds the Wrestling_Match scene and the match's prefabs and animator tables. Match makes the
 * level manager, the props, both fighters with their scripts, the benches, the ring and the
 * camera, then calls Entrance, Hud, Arena, Rumble, Tutorial and WarmUp in that order. Table
 * records each controller in the controllers dictionary and in Resources, and Controller,
 * FightController and Fighter read it. So Controllers, which Wrestlers runs, has to come before
 * the scene is built, and Fighter also needs MatchPrefabs to have made GroundWave. Objects made
 * early are found later by tag or by child index, so their names, tags and creation order matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using static Host.Tables;
using State = UnityEngine.RuntimeAnimatorController.State;

namespace Host
{
    /// <summary>The match scene, "Wrestling_Match": the ring, both teams, the entrance, the HUD and the warm-up.</summary>
    public static partial class Scenes
    {
        static void Match()
        {
            // The LevelManager and the AiSubstituteManager share one object tagged LevelManager;
            // its fields are filled further down, once the fighters and the ring exist.
            var lm = Obj("LevelManager", tag: "LevelManager").Add<LevelManager>(null);
            lm.gameObject.AddComponent<AiSubstituteManager>();

            GameObject items = Obj("PickupItems");
            // A pickup prop is tagged PickUp and gets a Rigidbody of 5 kg for the chair or 20 kg
            // otherwise, a BoxCollider and PickItemManager. Its Focus child is made first, and the
            // camera later takes it as child 0.
            GameObject Prop(string name, Vector3 at, GameObject parent)
            {
                GameObject p = Obj(name, parent, tag: "PickUp");
                p.transform.position = at;
                p.AddComponent<Rigidbody>().mass = name == "Chair" ? 5 : 20;
                p.AddComponent<BoxCollider>();
                p.AddComponent<PickItemManager>();
                Obj("Focus", p);
                return p;
            }
            GameObject chair = Prop("Chair", new Vector3(3, 0, 2), items), table = Prop("Table", new Vector3(-3, 0, 2), items);
            // The ladder comes with the markers showing where to stand it (the stair start, shown
            // after a knockout) and their guide text.
            GameObject ladderSet = Obj("LadderSet", items), ladderProp = Prop("Ladder", new Vector3(3, 0, -2), ladderSet);
            // A trigger tagged StairStart at z = -1.5; MarkerManager gets it as its markers
            // object.
            GameObject stairStart = Obj("Markers", ladderSet, tag: "StairStart");
            stairStart.transform.position = new Vector3(0, 0, -1.5f);
            stairStart.AddComponent<BoxCollider>().isTrigger = true;
            ladderSet.Add<MarkerManager>(m => m.markers = stairStart);
            // The container's ladder is the whole set with its markers, while the level manager's
            // pickup list below holds the ladder prop itself.
            items.Add<PickupItemsContainer>(c => { c.chair = chair; c.table = table; c.ladder = ladderSet; c.isChairAllowed = c.isTableAllowed = c.isLadderAllowed = true; });

            // Both teams; hidden behind the entrance riders until the fight starts.
            GameObject manager = Obj("PlayerManager", tag: "MainPlayer");
            manager.AddComponent<RampRumbleManager>();
            GameObject playerContainer = Obj("PlayerContainer", manager), enemyContainer = Obj("EnemyContainer", manager);
            // The player stands at z = -0.75 facing 0° and the enemy at 0.75 facing 180° in the
            // manager's space, so they are 1.5 m apart and face each other.
            GameObject player = Fighter("Player", "MyPlayer", manager, new Vector3(0, 0, -0.75f), 0);
            GameObject enemy = Fighter("PlayerEnemyIA", "OponentTeam", manager, new Vector3(0, 0, 0.75f), 180);
            // Five pose entries at unit scale; Poses only sets how many.
            player.Add<PlayerInstantiationScript>(s => s.myPlayers_Transfrom = Poses(5).Select(p => new PlayerInstantiationScript.PlayersTransform { scale = Vector3.one }).ToList());
            player.Add<playerStatus>(s => s.enemy = enemy);
            player.Add<playerCombat>(null);
            // Takes the Animator that Fighter added, so these scripts must be added after Fighter
            // runs.
            player.Add<playerAnimation>(a => { a.animator = player.GetComponent<Animator>(); a.playerContainer = playerContainer; });
            player.Add<playerMovement>(null);
            player.Add<PlayerSubstituteManager>(null);
            // A trigger child tagged PlayerCollider; its ChairController picks up this scene's
            // chair.
            GameObject playerCollider = Obj("PlayerCollider", player, tag: "PlayerCollider");
            playerCollider.AddComponent<BoxCollider>().isTrigger = true;
            playerCollider.Add<ChairController>(c => c.pickupChair = chair);
            Blank.LeaveEmpty(typeof(ChairController), nameof(ChairController.ladder)); // its ladder is the prop it picks up

            enemy.Add<EnemyInstantiationScript>(s => { s.enemiesTransforms = Poses(5).Select(p => new EnemyInstantiationScript.EnemyTransform { scale = Vector3.one }).ToList(); s.anim = enemy.GetComponent<Animator>(); });
            enemy.Add<AiScript>(a => { a.player = player; a.staminaRecuperationFactor = 5; a.timeForNextWeapon = 20; }); // the first weapon run is weighed after 20 s
            enemy.Add<AiAnimation>(a => { a.animator = enemy.GetComponent<Animator>(); a.enemyContainer = enemyContainer; });
            // The AI's timing ranges are Vector2 pairs: idle between 2 and 4, and each step
            // direction between 1 and 2. Its death_Weapon is the ladder prop, not the set.
            enemy.Add<AiMovement>(m => { m.anim = enemy.GetComponent<Animator>(); m.death_Weapon = ladderProp; m.upMoveSpeed = 0.3f; m.gravitySpeed = 9.8f; m.idleTime = new Vector2(2, 4); m.leftTime = m.rightTime = m.forwardTime = new Vector2(1, 2); });
            enemy.Add<AiWeaponController>(null);

            // Each bench stands beside the ring, more than 5 m from anywhere the fight goes on (within
            // 2 m of the ring's centre), so that the bench buttons come back 10 s after a tag.
            GameObject bench = Obj("SubstitutePlayer", manager, tag: "SubstitutePlayer");
            bench.transform.position = new Vector3(-6, 0, -6);
            // The bench's five poses are spaced by x offsets 0 to 4 at unit scale.
            bench.Add<PlayerInstantiationScript>(s => s.myPlayers_Transfrom = Poses(5).Select((p, i) => new PlayerInstantiationScript.PlayersTransform { position = new Vector3(i, 0, 0), scale = Vector3.one }).ToList());
            GameObject subPositioner = Obj("SubPositioner", manager);
            // Side -1 sets the player's spots: for slot i = 2, incoming is at (-4, 0, -4) and
            // outgoing at (-4, 0, -6).
            bench.Add<SubstitutePlayerManager>(m => { m.subPositioner = subPositioner; m.substitutePositions = BenchSpots<SubstitutePlayerManager.SubstitutePositions>(-1, (s, inc, outg) => { s.incoming = inc; s.outgoing = outg; }); });
            GameObject enemyBench = Obj("SecondaryEnemy", manager, tag: "SubstituteEnemy");
            enemyBench.transform.position = new Vector3(6, 0, 6);
            enemyBench.Add<EnemyInstantiationScript>(s => s.enemiesTransforms = Poses(5).Select((p, i) => new EnemyInstantiationScript.EnemyTransform { position = new Vector3(i, 0, 0), scale = Vector3.one }).ToList());
            GameObject enemySubPositioner = Obj("EnemySubPositioner", manager);
            // Side 1 mirrors them: slot 0 comes in at (6, 0, 4) and leaves from (6, 0, 6).
            enemyBench.Add<SubstituteEnemyManager>(m => { m.enemySubPositioner = enemySubPositioner; m.substitutePositions = BenchSpots<SubstituteEnemyManager.SubstitutePositions>(1, (s, inc, outg) => { s.incoming = inc; s.outgoing = outg; }); });
            enemyBench.AddComponent<BGEnemiesFightManager>();

            GameObject ring = Obj("Ring", tag: "RingCenter");
            // The player starts as the current and the primary player at once, and the bench is
            // the substitute.
            lm.playerManager = manager; lm.player = lm.currentPlayer = lm.priPlayer = player; lm.enemy = enemy; lm.substitutePlayer = bench;
            lm.ringOrigin = ring; lm.pickupItems = new[] { chair, table, ladderProp };
            // The standing ladder, with the briefcase hanging above it.
            lm.ladder = Obj("LadderStand", active: false);
            GameObject briefcase = Obj("Briefcase", lm.ladder);
            briefcase.transform.localPosition = new Vector3(0, 3, 0);
            // The briefcase, 3 m up, is a trigger carrying TitleRewardController.
            briefcase.AddComponent<BoxCollider>().isTrigger = true;
            briefcase.AddComponent<TitleRewardController>();
            Obj("Wall", tag: "wall").AddComponent<BoxCollider>();
            Obj("CameraObject", tag: "CameraObject");
            // Made before the camera, since CameraScript's setup below finds it by tag, and a tag
            // search finds only active objects that already exist.
            Obj("MovementFocus", tag: "MovementFocus").AddComponent<MovementCameraFocus>();

            GameObject cam = Obj("Main Camera", tag: "MainCamera");
            cam.transform.position = new Vector3(0, 3, -8);
            cam.AddComponent<Camera>();
            cam.AddComponent<EZCameraShake.CameraShaker>();
            cam.Add<CameraScript>(c =>
            {
                c.useCamera = CameraScript.CameraUsing.Custom;
                c.target = c.ownPlayer = player.transform; c.enemyPlayer = enemy.transform;
                // chairFocus is the chair's first child, the Focus that Prop made; adding a child
                // before it would change what the camera follows.
                c.centralPath = ring.transform; c.chairFocus = chair.transform.GetChild(0);
                c.substitutionTarget = subPositioner.transform;
                c.movementFocus = GameObject.FindGameObjectWithTag("MovementFocus").transform;
                // Three virtual cameras under the camera, set by field name through Set.
                Set(c, "virtualCameras", Enumerable.Range(1, 3).Select(i => Obj("VirtualCamera" + i, cam)).ToArray());
            });

            // Entrance comes before Arena, which finds the EntrancePlayers group by tag to put
            // wheels on its vehicles.
            Entrance();
            Hud(enemy);
            GameObject ui = Obj("UI", tag: "UI", ui: true);
            ui.AddComponent<AdController>();
            GameObject sounds = Obj("SoundEffects");
            sounds.AddComponent<AudioSource>();
            sounds.Add<SoundEffectManager>(s =>
            {
                // Each crowd clip is a 60-second blank that does not start by itself on awake.
                AudioSource Crowd(string name) => Obj(name, sounds).Add<AudioSource>(a => { a.clip = new AudioClip { name = name, length = 60 }; a.playOnAwake = false; });
                s.crowdSoundBG = Crowd("CrowdBG"); s.crowdCheeringVictory = Crowd("CrowdCheer"); s.heartBeatSound = Crowd("HeartBeat");
            });
            Arena();
            Rumble();
            Tutorial();
            WarmUp();
        }

        // The arena's dressing, effects and developer tools; the rumble's and the tutorial's
        // objects: each in its own file.
        static partial void Arena();
        static partial void Rumble();
        static partial void Tutorial();

        /// <summary>
        /// Gives n boxed integers, 0 to n-1; Poses(5) yields five entries that the callers only
        /// count.
        /// </summary>
        static List<object> Poses(int n) => Enumerable.Range(0, n).Select(i => (object)i).ToList();

        /// <summary>
        /// Makes five spot pairs along x, starting at side × 6. Incoming is at z = side × 4 and
        /// outgoing at side × 6, so the outgoing row lies 2 m farther from z = 0.
        /// </summary>
        static List<T> BenchSpots<T>(int side, Action<T, Vector3, Vector3> set) where T : new() => Enumerable.Range(0, 5).Select(i =>
        {
            var s = new T();
            set(s, new Vector3(side * 6 + i, 0, side * 4), new Vector3(side * 6 + i, 0, side * 6));
            return s;
        }).ToList();

        /// <summary>A fighter root: its Animator runs the fight controller, the models spawn under it.</summary>
        static GameObject Fighter(string name, string tag, GameObject parent, Vector3 at, float facing)
        {
            GameObject f = Obj(name, parent, tag: tag);
            f.transform.localPosition = at;
            f.transform.localEulerAngles = new Vector3(0, facing, 0);
            // Any tag other than MyPlayer gets the enemy's fight controller, and each fighter gets
            // a fresh Avatar.
            f.Add<Animator>(a => { a.runtimeAnimatorController = Prefabs.FightController(tag != "MyPlayer"); a.avatar = new Avatar(); });
            f.AddComponent<CharacterController>();
            // Reads made["GroundWave"], so MatchPrefabs must have run first; a missing key throws.
            f.Add<SpecialComboScript>(s => s.groundWaveEffect = Prefabs.made["GroundWave"]);
            return f;
        }

        /// <summary>The ring entrance: one group per mode, each with the player's and the enemy's riders.</summary>
        static void Entrance()
        {
            GameObject entrance = Obj("EntrancePlayers", tag: "EntrancePlayers");
            var modes = new List<EntranceMover.ModesReferences>();
            // One group per Mode value, each named after its mode.
            foreach (EntranceMover.ModesReferences.Mode mode in Enum.GetValues(typeof(EntranceMover.ModesReferences.Mode)))
            {
                GameObject group = Obj(mode.ToString(), entrance);
                GameObject playerSide = Obj("Player", group, tag: "EntrancePlayer"), enemySide = Obj("Enemy", group);
                Obj("EntranceFocus", playerSide, tag: "EntrancePlayerFocus");
                Obj("EntranceEnemyFocus", enemySide, tag: "EntranceEnemyFocus");
                // Dance has no vehicle; every other mode gets an Animator object named by side and
                // mode, such as PlayerCar and EnemyCar.
                GameObject Vehicle(string name, GameObject side) => mode == EntranceMover.ModesReferences.Mode.Dance ? null : Obj(name + mode, side).Add<Animator>(null).gameObject;
                GameObject playerRide = Vehicle("Player", playerSide), enemyRide = Vehicle("Enemy", enemySide);
                // Both rides are either null or both made, so testing the player's is enough.
                // Dance groups get no EntranceExtraElements, so the arena's wheels go only on real
                // vehicles.
                if (playerRide != null) group.Add<EntranceExtraElements>(e => e.extraElements = new[] { playerRide, enemyRide });
                playerSide.Add<PlayerInstantiationScript>(s =>
                {
                    s.myPlayers_Transfrom = Poses(5).Select(p => new PlayerInstantiationScript.PlayersTransform { scale = Vector3.one }).ToList();
                    // Car, Bike and Skateboard all point at the one ride of this group's mode.
                    s.Car = s.Bike = s.Skateboard = playerRide;
                });
                enemySide.Add<EntranceEnemyInstantiate>(s =>
                {
                    s.enemiesTransforms = Poses(5).Select(p => new EntranceEnemyInstantiate.EnemyTransform { scale = Vector3.one }).ToList();
                    s.Car = s.Bike = s.Skateboard = enemyRide;
                });
                modes.Add(new EntranceMover.ModesReferences { MainObjectOfMode = group, Player = playerSide, Enemy = enemySide, eMode = mode });
            }
            // entranceAnim comes from the EntranceController table, so Controllers must already
            // have run.
            entrance.Add<EntranceMover>(m => { m.modesAndReferences = modes; m.entranceAnim = Prefabs.Controller("EntranceController"); });
            Obj("EntranceCamera", entrance).AddComponent<EntranceCamera>();
        }

        /// <summary>The match HUD: life bars, names, joystick, the attack, combo and bench buttons.</summary>
        static void Hud(GameObject enemy)
        {
            GameObject hud = Obj("HUD", tag: "HUD", ui: true);
            hud.AddComponent<Canvas>();
            hud.AddComponent<AudioSource>();
            HUDMenu menu = hud.Add<HUDMenu>(h =>
            {
                h.enemyLifeBar = Obj("EnemyLife", hud).AddComponent<Image>();
                h.playerLifeBar = Obj("PlayerLife", hud).AddComponent<Image>();
                h.playerNameLabel = Label(hud, "PlayerName");
                h.enemyNameLabel = Label(hud, "EnemyName");
                h.pinCounter = Label(hud, "PinCounter");
                h.messageText = Label(hud, "Message");
                h.joystick = Obj("Joystick", hud);
                h.playerComboCircle = Obj("ComboCircle", hud).Add<Image>(i => i.fillAmount = 0); // combo stamina starts empty
                // Five null slots, replaced below by the ActionSwipeListener's array so that both
                // scripts share the same enemy bench objects.
                h.enemySubButtons = new GameObject[5];
            });
            hud.Add<HudScript>(null);
            GameObject buttons = Obj("ActionButtons", hud);
            ActionSwipeListener actions = hud.Add<ActionSwipeListener>(a =>
            {
                a.ActionButtons = buttons;
                // Each button is named after the ActionSwipeListener method it calls.
                foreach (string m in new[] { "Button_Jab_Cross", "ButtonUpperCut_Left_Right", "ButtonHook_Left_Right", "Button_DoublePunch", "PunchesButton", "pauseButtonClicked" })
                    Button(buttons, m, a, m);
                // Combo0 to Combo2 call AttackComboOf with 0, 1 and 2, and each gets a Fill image
                // at the same index in comboFillbars.
                a.comboBtns = Enumerable.Range(0, 3).Select(i => Button(buttons, "Combo" + i, a, "AttackComboOf", i)).ToArray();
                a.comboFillbars = a.comboBtns.Select(b => Obj("Fill", b.gameObject).AddComponent<Image>()).ToArray();
                GameObject subs = Obj("substituteButton", hud);
                Set(a, "substituteButton", subs);
                BenchButtons(subs, a);
                a.enemySubButtons = Enumerable.Range(1, 5).Select(i => Obj("EnemySub" + i, hud)).ToArray();
                // Avatars and life images are index-parallel with enemySubButtons: EnemySub3 owns
                // enemyAvatars[2] and enemySubProgress[2].
                a.enemyAvatars = a.enemySubButtons.Select(b => Obj("Avatar", b).AddComponent<Image>()).ToArray();
                a.enemySubProgress = a.enemySubButtons.Select(b => Obj("Life", b).AddComponent<Image>()).ToArray();
            });
            menu.enemySubButtons = actions.enemySubButtons;
            // The blood and low-power overlays show only on a hit or at low life.
            GameObject effects = Obj("Effects", hud);
            effects.Add<InGameEffectsMenuManager>(e =>
            {
                GameObject Overlay(string name) => Obj(name, effects, active: false).Add<Image>(null).gameObject;
                e.ownPlayerBlood = Overlay("OwnPlayerBlood");
                e.opponentPlayerBlood = Overlay("OpponentPlayerBlood");
                e.ownPlayerLowPowerBlood = Overlay("OwnPlayerLowPowerBlood");
            });
            Button(hud, "CameraButton", menu, "ChangeCamera");
            Text cash = Label(hud, "CashLabel");
            hud.Add<CashScript>(c => c.cashLabel = cash);
            Obj("Timer", Obj("TimerPanel", hud)).Add<Counter90Second>(null);
        }

        /// <summary>The five bench buttons, named by the team slot each calls in, with its avatar and life.</summary>
        static void BenchButtons(GameObject parent, ActionSwipeListener a)
        {
            // Buttons 1 to 5 all call Substitute. The first persistent call's argument is replaced
            // with the button's own object, so Substitute receives the pressed button.
            a.substituteButtons = Enumerable.Range(1, 5).Select(i =>
            {
                Button b = Button(parent, i.ToString(), a, "Substitute");
                b.onClick.persistentCalls[0].argument = b.gameObject;
                b.onClick.persistentCalls[0].hasArgument = true;
                Obj("Avatar", b.gameObject).AddComponent<Image>();
                Obj("Life", Obj("LifeBack", b.gameObject)).AddComponent<Image>();
                return b.gameObject;
            }).ToArray();
            // These index lookups rely on the creation order above: child 0 is Avatar, and child 1
            // is LifeBack with Life as its only child.
            a.subAvatar = a.substituteButtons.Select(b => b.transform.GetChild(0).GetComponent<Image>()).ToArray();
            a.subProgress = a.substituteButtons.Select(b => b.transform.GetChild(1).GetChild(0).GetComponent<Image>()).ToArray();
        }

        /// <summary>The entrance overlay: names, avatars and the start button; made last, as its Start hides the fighters.</summary>
        static void WarmUp()
        {
            GameObject warm = Obj("WarmUpPlayersMenu", ui: true);
            warm.Add<WarmUpPlayersMenuManager>(w =>
            {
                w.OwnPlayerName = Label(warm, "OwnPlayerName");
                w.OpponentName = Label(warm, "OpponentName");
                w.startBtn = Button(warm, "StartButton", w, "startMatchButtonClicked");
                // startButton and startBtn are the same button, kept once as a GameObject and once
                // as a Button.
                w.startButton = w.startBtn.gameObject;
                w.playerAvatars = Enumerable.Range(1, 2).Select(i => Obj("PlayerAvatar" + i, warm).AddComponent<Image>()).ToArray();
                w.enemyAvatars = Enumerable.Range(1, 2).Select(i => Obj("EnemyAvatar" + i, warm).AddComponent<Image>()).ToArray();
            });
        }
    }

    public static partial class Prefabs
    {
        /// <summary>The match's screens: the knockout summary, the end screens and the pause menu.</summary>
        static partial void MatchPrefabs()
        {
            // Ko builds one layout used for two separate prefabs: the summary kept in made and the
            // menu registered in Resources under SubMenus.
            void Ko(GameObject m)
            {
                KOMatchEndMenuListener k = m.Add<KOMatchEndMenuListener>(null);
                k.results = Label(m, "Results");
                k.continueButton = Button(m, "ContinueButton", k, "QuitMatchButtonClicked").gameObject;
                Button(m, "RestartButton", k, "restartButtonClicked");
            }
            made["KoMatchSummary"] = Prefab("KoMatchSummary", Ko);
            Resources.Register("SubMenus/KOMatchEndMenuManager", Prefab("KOMatchEndMenuManager", Ko));
            // An empty prefab, so loading this path finds an object with no menu script.
            Resources.Register("SubMenus/WCMatchEndMenuManager", Prefab("WCMatchEndMenuManager", _ => { }));
            made["QuickMatchEndMenuManager"] = Prefab("QuickMatchEndMenuManager", m =>
            {
                QuickMatchEndMenuManager q = m.Add<QuickMatchEndMenuManager>(null);
                q.coinLabel = Label(m, "Coins");
                q.bonusLabel = Label(q.bonusWidget = Obj("BonusWidget", m), "Bonus");
                // Each button's name is also the QuickMatchEndMenuManager method it calls, letter
                // for letter.
                foreach (string b in new[] { "ResumeButtonClicked", "EndMatchButtonClicked", "RestartButtonClicked", "MoreGamesButtonCLicked", "Watch_Video" })
                    Button(m, b, q, b);
            });
            made["PauseMenu"] = Prefab("PauseMenu", m =>
            {
                PauseMenuListener p = m.Add<PauseMenuListener>(null);
                foreach (string b in new[] { "ResumeButtonClicked", "EndMatchButtonClicked", "RestartButtonClicked", "MoreGamesButtonClicked", "WatchVideo", "RemoveAds" })
                    Button(m, b, p, b);
            });
            made["GroundWave"] = Prefab("GroundWave", g => g.AddComponent<ParticleSystem>(), false);
        }

        /// <summary>
        /// Holds the controller tables by name, filled by Table; a later table with the same name
        /// replaces the earlier one.
        /// </summary>
        static readonly Dictionary<string, RuntimeAnimatorController> controllers = new Dictionary<string, RuntimeAnimatorController>();

        /// <summary>
        /// Builds one state. condition is the parameter expression that enters it, fromAnyState
        /// lets it start from any state, and behaviours lists its behaviour types.
        /// </summary>
        static State S(string name, string condition, float length, bool loop = false, bool any = false, params Type[] behaviours) =>
            new State { name = name, condition = condition, length = length, loop = loop, fromAnyState = any, behaviours = behaviours };

        public static RuntimeAnimatorController Controller(string name) => controllers[name];

        // A special combo's clip shakes the camera at its blow; every attack clip sounds its punch
        // (SpecialComboScript on the fighter).
        static State Combo(State s)
        {
            // Replaces any events with the single camera shake at 0.6 s, so Punch must wrap Combo
            // and not the other way round, or the punch sound is lost.
            s.events = new[] { new AnimationEvent { time = 0.6f, functionName = "ShakeComboCamera" } };
            return s;
        }

        // A walk or a run carries the fighter: its clip's root motion, in metres a second.
        static State Moves(State s, float x, float z)
        {
            s.motion = new Vector3(x, 0, z);
            return s;
        }

        static State Punch(State s)
        {
            // Appends the punch sound at 0.15 s and keeps the events already there.
            s.events = s.events.Append(new AnimationEvent { time = 0.15f, functionName = "soundEffects" }).ToArray();
            return s;
        }

        /// <summary>The fighters' fight controller; the enemy's death state carries DeathEnemySMB.</summary>
        public static RuntimeAnimatorController FightController(bool enemy) => controllers[enemy ? "EnemyFight" : "PlayerFight"];

        static RuntimeAnimatorController Table(string name, params State[] states)
        {
            // The first state is the default, so a table needs at least one state. The controller
            // is kept in controllers and registered in Resources under the same name.
            var c = new RuntimeAnimatorController { name = name, states = states, defaultState = states[0].name };
            controllers[name] = c;
            Resources.Register(name, c);
            return c;
        }

        /// <summary>
        /// The controller tables: what the game's animator controllers hold, as far as the scripts
        /// rely on it (states, the parameter that enters each, length, behaviours).
        /// </summary>
        static void Controllers()
        {
            // Two tables, PlayerFight and EnemyFight, that differ only in the death state's
            // behaviour.
            foreach (bool enemy in new[] { false, true })
                Table(enemy ? "EnemyFight" : "PlayerFight",
                    S("idle", null, 2, true, false, typeof(IdleSMB)),
                    S("entry", "entry", 2, true),
                    S("knockdown", "impact&GetUp", 2.5f, false, false, typeof(ImpactSMB), typeof(GetUpSMB)),
                    S("impact", "impact", 0.8f, false, false, typeof(ImpactSMB)),
                    Punch(Combo(S("comboAttack", "attack&AttackBlend>19", 1.5f, false, false, typeof(AttackSMB)))),
                    Punch(S("attack", "attack", 1, false, false, typeof(AttackSMB))),
                    S("death", "death", 2, true, true, enemy ? new[] { typeof(DeathEnemySMB) } : new Type[0]),
                    S("postMatch", "postMatch", 2, true),
                    S("taunt", "taunt", 2, true, false, typeof(TauntSMB)),
                    S("Climb", "Climb", 2, true),
                    S("PickUp", "PickUp", 0.6f),
                    S("ringEntry", "ringEntry", 1, true),
                    S("JumpBack", "JumpBack", 0.5f),
                    S("dodge", "dodge", 0.6f),
                    S("walking", "walking", 1, true),
                    // The locomotion: Walk 1 walks, Sprint 2 runs (1 is its rest value); the AI's
                    // own steps (E_Walk) go left at EnemyWalk -2, right at 2, forward at 8.
                    Moves(S("sprint", "Sprint>1.5", 1, true), 0, 4),
                    Moves(S("walk", "Walk>0.5", 1, true), 0, 1.5f),
                    Moves(S("stepForward", "E_Walk&EnemyWalk>5", 1, true), 0, 1.5f),
                    Moves(S("stepRight", "E_Walk&EnemyWalk>0&EnemyWalk<5", 1, true), 1, 0),
                    Moves(S("stepLeft", "E_Walk&EnemyWalk<0", 1, true), -1, 0));
            // The entrance table is idle by default, with one 5 s state per mode entered by Player
            // plus the mode (PlayerCar for Car) and Walking from any state.
            var entrance = new List<State> { S("idle", null, 2, true) };
            foreach (string mode in new[] { "Dance", "Car", "Bike", "Skateboard" })
                entrance.Add(S(mode, "Player" + mode, 5, true, false, typeof(EntranceSMB)));
            entrance.Add(S("Walking", "Walking", 2, true, true));
            Table("EntranceController", entrance.ToArray());
            Table("Wrestler_OC", S("idle", null, 2, true), S("ringEntry", "ringEntry", 1, true), S("taunt", "taunt", 2, true, false, typeof(TauntSMB)));
            Table("WrestlerDefault", S("idle", null, 2, true));
            Table("MenuAnimationController", S("idle", null, 2, true, false, typeof(MenuIdleSMB)));
        }

        /// <summary>
        /// The twelve wrestler models: an Animator with the model's avatar, and the camera focus
        /// point and chair grip that BoneScript tags for the side the model fights on.
        /// </summary>
        static void Wrestlers()
        {
            // Builds the controller tables first, so every model and the fighters find theirs.
            Controllers();
            for (int i = 0; i < WrestlerCount; i++)
                made["Wrestler" + i] = Prefab("Wrestler" + i, w =>
                {
                    // Each model starts on WrestlerDefault with its own avatar: Avatar0, Avatar1
                    // and so on.
                    w.Add<Animator>(a => { a.runtimeAnimatorController = controllers["WrestlerDefault"]; a.avatar = new Avatar { name = "Avatar" + i }; });
                    // The camera focus sits 1.6 m up the model; the chair grip sits 0.3 m to the
                    // side, 1.2 m up and 0.2 m forward.
                    Obj("inFightCameraFocusPoint", w).transform.localPosition = new Vector3(0, 1.6f, 0);
                    Obj("ChairGrip", w).transform.localPosition = new Vector3(0.3f, 1.2f, 0.2f);
                }, false);
        }
    }
}
