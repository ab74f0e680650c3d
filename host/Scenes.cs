/*
 * The scenes, built in code from the names, components and inspector values the scripts look up,
 * in the order their Awake and Start depend on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
    /// <summary>
    /// Builds each scene the game loads in code: Register maps six scene names to builder methods
    /// that Engine runs, and each builder creates objects in an order that lets their Awake and
    /// Start find what they need. A button gets a Press whose onClick does what its On Click list
    /// would, either opening a scene through an EventButton or calling a method on a target. Two
    /// static tables limit the direct calls Commands.Click allows: Handlers lists the Type.Method
    /// pairs a button may call, and PressedBy maps methods reachable only through a button to a
    /// hint, and Presses adds to it as scenes are built. Many UI fields are left empty for Wire to
    /// fill with named children.
    /// </summary>
    static class Scenes
    {
        /// <summary>
        /// Six scenes; Loading holds only its Loading component.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Start", StartScene);
            Engine.RegisterScene("ShopCharacter", ShopCharacter);
            Engine.RegisterScene("GamePrepare", GamePrepare);
            Engine.RegisterScene("TestLevel", TestLevel);
            Engine.RegisterScene("Loading", () => Make<Loading>("Loading"));
            Engine.RegisterScene("Level", Level);
        }

        /// <summary>The handlers that the scenes' buttons call on the objects they name (click NAME METHOD [ARG]), by "Type.Method".</summary>
        public static readonly HashSet<string> Handlers = new HashSet<string>();

        /// <summary>
        /// Fills Handlers once, before any scene is built.
        /// </summary>
        static Scenes()
        {
            foreach (string list in new[] {
                "ShopCharater ClickNextCharater ClickBackCharater ChangeBoyOrGirl ChangerMJKorSJS",
                "ReClothes SetMan SetWoman ClickMJK ClickSJS UpModel DownModel UpHairModel DownHairModel UpHairTexture DownHairTexture",
                "ShopGoodsShowUI BuyEquipGoods", "BuyWindowUI ButtonEquipYes ButtonNo", "BuyPotionUI BuyHPPotion BuyMPPotion", "WarningWindowUI HideWindow",
                "KnapsackGoodsShowUI ShowProperty", "EquipPropertyPanelUI FitOutIsPutEquip SaleEquip HideEquipPropertyPanel", "CharacterPanelUI UpdatePropertyUI",
                "SkillStudyControlUI OnClickSkill1 OnClickSkill2 OnClickSkill3 OnClickSkill4 OnClickSkill5 OnClickSkill6 OnClickSkill7 SaveShortcutsSkill1 SaveShortcutsSkill2 SaveShortcutsSkill3 HideMenu",
                "MapControlUI OnClickCombatIcon UpRankLevel DownRankLevel LoadLevelWindowHide", "testLevel LoadLevel", "EventButton CloseGamobject",
                "CharacterControl AttackTrueUI AttackFalseUI Skill1TrueUI Skill2TrueUI Skill3TrueUI HPRevocer MPRevocer" })
            {
                // In each string the first word is a type and the rest are its methods:
                // "BuyPotionUI BuyHPPotion BuyMPPotion" adds BuyPotionUI.BuyHPPotion and
                // BuyPotionUI.BuyMPPotion.
                string[] words = list.Split(' ');
                for (int i = 1; i < words.Length; i++) Handlers.Add(words[0] + "." + words[i]);
            }
        }

        /// <summary>
        /// The hint for a button that calls a method on its own object; Click fills {0} with the
        /// name typed, giving for example "refused: OpenScene is what the button does: click
        /// StartButton".
        /// </summary>
        const string OwnPress = "what the button does: click {0}";

        /// <summary>Methods a player reaches only through a button or the store, by "Type.Method": how they are reached ({0}: the object named).</summary>
        public static readonly Dictionary<string, string> PressedBy = new Dictionary<string, string>
        {
            { "EventButton.OpenScene", OwnPress },
            { "LoadScreen.LoadGameScreen", OwnPress },
            { "ShopCharater.SetValueCharaterbuyOK", "what SelectButton does: click SelectButton" },
            { "CharaterID.BuyCompelete", "the store's answer once paid, not a button" },
        };

        /// <summary>A button whose On Click opens a scene.</summary>
        static GameObject Opens(GameObject button, string scene)
        {
            // The Press closure captures this EventButton and the scene name, so a press opens
            // that scene through it.
            EventButton open = Add<EventButton>(button);
            Add<Press>(button, p => p.onClick = () => open.OpenScene(scene));
            return button;
        }

        /// <summary>
        /// A new object at its parent's origin that opens scene when pressed.
        /// </summary>
        static GameObject Button(string name, string scene, GameObject parent = null)
        {
            return Opens(Obj(name, parent), scene);
        }

        /// <summary>A button whose On Click calls a method of target, which a player then reaches through the button alone.</summary>
        static GameObject Presses(GameObject button, MonoBehaviour target, string method)
        {
            // Delegate.CreateDelegate binds by name to a parameterless method of target and throws
            // if none matches.
            Add<Press>(button, p => p.onClick = (Action)Delegate.CreateDelegate(typeof(Action), target, method));
            // A method on the button's own object gets OwnPress; any other gets a hint naming the
            // button, such as "what LrarnButton does: click LrarnButton". A rebuilt scene
            // overwrites the same entry.
            PressedBy[target.GetType().Name + "." + method] = button == target.gameObject ? OwnPress : "what " + button.name + " does: click " + button.name;
            return button;
        }

        static GameObject Camera(string name = "Main Camera")
        {
            GameObject cam = Obj(name);
            // The MainCamera tag together with a Camera is what Screen reports as the camera
            // during a fight.
            cam.tag = "MainCamera";
            Add<UnityEngine.Camera>(cam);
            Add<AudioSource>(cam);
            return cam;
        }

        static void StartScene()
        {
            Camera();
            // _InitCharacter bundles the player's property, backpack, screen data and clothing
            // components into one prefab, handed to InstantionPrefab.
            GameObject init = Engine.Prefab(null, () =>
            {
                GameObject go = Obj("_InitCharacter");
                Add<CharacterProperty>(go);
                Add<CharacterKnapsack>(go);
                Add<ScreenDataControl>(go);
                Add<CharacterReClothes>(go);
                return go;
            });
            GameObject system = Engine.Prefab(null, () =>
            {
                GameObject go = Obj("_System");
                Add<ConvertNameItem>(go);
                Add<MessengerHelper>(go);
                Add<AdmobControl>(go, a => a.InterstitialUnitId = "interstitial");
                return go;
            });
            Make<InstantionPrefab>("InitCharacter", null, p => p.prefabs = init);
            Make<InstantionPrefab>("InitSystem", null, p => p.prefabs = system);
            Make<ValueShop>("ValueShop");
            // The only way on from Start: a button that opens ShopCharacter.
            Button("StartButton", "ShopCharacter");
        }

        static void ShopCharacter()
        {
            Camera();
            // LoadSaveData is built first, before the shop components.
            Make<LoadSaveData>("LoadSaveData");
            GameObject buttons = Obj("Buttons");
            // The buy and select buttons are siblings under Buttons; the buy button's text is a
            // UnityEngine.UI.Text child.
            ManagerOwerCharater manager = Make<ManagerOwerCharater>("ManagerOwerCharater", buttons, m =>
            {
                m.m_btbuy = Obj("BuyButton", buttons);
                m.m_txtbuy = Make<UnityEngine.UI.Text>("BuyLabel", m.m_btbuy);
                m.m_btsellect = Obj("SelectButton", buttons);
            });
            GameObject models = Obj("Models");
            ShopCharater shop = Add<ShopCharater>(models);
            RotationCar turn = Add<RotationCar>(models);
            // m_valueadd is not public, so it is set to 2 through reflection.
            typeof(RotationCar).GetField("m_valueadd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(turn, 2f);
            // The MJK lists hold 8 models each and the SJS lists 10, all children of Models.
            shop.m_listCharacterMJKBoy = Models("MJK_Man", 8, models);
            shop.m_listCharacterMJKgirl = Models("MJK_Woman", 8, models);
            shop.m_listCharacterSJSBoy = Models("SJS_Man", 10, models);
            shop.m_listCharacterSJSgirl = Models("SJS_Woman", 10, models);
            // Wire runs after the lists are set and fills only the shop's remaining empty UI
            // fields and arrays.
            Wire(shop);
            // Buy charges the shown model's price through AppStore and calls BuyCompelete only
            // when that succeeds, which is why PressedBy marks BuyCompelete as the store's answer.
            Add<Press>(manager.m_btbuy, p => p.onClick = () =>
            {
                CharaterID model = shop.m_currcharater.GetComponent<CharaterID>();
                if (AppStore.Buy(model.Playpref_charater, model.m_goldneedUnlock)) model.BuyCompelete();
            });
            EventButton select = Add<EventButton>(manager.m_btsellect);
            // Select saves the chosen character first, then opens GamePrepare.
            Add<Press>(manager.m_btsellect, p => p.onClick = () => { shop.SetValueCharaterbuyOK(); select.OpenScene("GamePrepare"); });
            CustomCharater custom = Make<CustomCharater>("CustomCharater", buttons);
            custom.m_listbt = new System.Collections.Generic.List<GameObject> { Obj("CustomButton", buttons) };
            Make<UILabel>("DragHint", buttons, l => l.text = "Drag to turn");
            // Watches the first SJS_Woman model's Y axis against 20 with Big, with DragHint as the
            // only thing to hide and nothing to show; GameObject.Find finds DragHint because it
            // was made just above.
            Make<RotaInHideGa>("DragHintSwitch", buttons, r =>
            {
                r.Target = shop.m_listCharacterSJSgirl[0].transform;
                r.HideTarget = new[] { GameObject.Find("DragHint").transform };
                r.ShowTarget = new Transform[0];
                r.ve = VecEnum.Y;
                r.myCompare = BigOrSmallEnum.Big;
                r.rotaAngle = 20;
            });
        }

        /// <summary>The shop's ready-made models of one class and sex; the first models of each are free.</summary>
        static System.Collections.Generic.List<GameObject> Models(string type, int count, GameObject parent)
        {
            System.Collections.Generic.List<GameObject> list = new System.Collections.Generic.List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                // Model i's save key is its name: SJS_Man3 is keyed "SJS_Man3" and costs 500 * 3 =
                // 1500 gold.
                GameObject model = Obj(type + i, parent);
                Add<CharaterID>(model, id =>
                {
                    id.Playpref_charater = type + i;
                    // Models 0 and 1 are free, with prices of 0 and 500.
                    id.m_isfree = i < 2;
                    id.m_goldneedUnlock = 500 * i;
                });
                // Every model starts hidden.
                model.SetActive(false);
                list.Add(model);
            }
            return list;
        }

        static WarningWindowUI Warning()
        {
            WarningWindowUI w = Wire(Make<WarningWindowUI>("WarningWindow"));
            // An x of 10000 is past the 5000 limit of Screen's OffScreen test, so the window
            // counts as off screen until something moves it.
            w.transform.localPosition = new Vector3(10000, 0, 0);
            return w;
        }

        static void GamePrepare()
        {
            Camera();
            // The warning window is built first because most windows in this scene get it as their
            // WarningWindow.
            WarningWindowUI warning = Warning();
            GameObject control = Obj("ControlScript");
            Add<ShopGoodsCreate>(control, s =>
            {
                s.Shop_x = Prefabs.Named["Shop_x"];
                GameObject shop = Obj("Shop");
                s.WeaponGrid = Grid("WeaponGrid", shop); s.JacketGrid = Grid("JacketGrid", shop); s.PantsGrid = Grid("PantsGrid", shop);
                s.ShoesGrid = Grid("ShoesGrid", shop); s.WristbandGrid = Grid("WristbandGrid", shop); s.NecklaceGrid = Grid("NecklaceGrid", shop);
            });
            Add<KnapsackGoodsCreate>(control, k =>
            {
                k.Goods_X = Prefabs.Named["Goods_X"];
                GameObject bag = Obj("Knapsack");
                k.WeaponGrid = Grid("WeaponGrid", bag); k.JacketGrid = Grid("JacketGrid", bag); k.PantsGrid = Grid("PantsGrid", bag);
                k.ShoesGrid = Grid("ShoesGrid", bag); k.WristbandGrid = Grid("WristbandGrid", bag); k.NecklaceGrid = Grid("NecklaceGrid", bag);
                // PropGa's length comes from the component itself; each slot is named after its
                // PropEnum value with a Count label, so PropLa must be at least as long.
                for (int i = 0; i < k.PropGa.Length; i++)
                {
                    k.PropGa[i] = Obj(((PropEnum)i).ToString(), bag);
                    k.PropLa[i] = Make<UILabel>("Count", k.PropGa[i]);
                }
            });
            Add<EquipFitOutUI>(control, e =>
            {
                e.Goods_X = Prefabs.Named["Goods_X"];
                GameObject worn = Obj("Worn");
                e.WeaponPosi = Obj("Weapon", worn).transform; e.JacketPosi = Obj("Jacket", worn).transform; e.PantsPosi = Obj("Pants", worn).transform;
                e.ShoesPosi = Obj("Shoes", worn).transform; e.WristbandPosi = Obj("Wristband", worn).transform; e.NecklacePosi = Obj("Necklace", worn).transform;
            });
            Wire(Make<BuyWindowUI>("Buy_Window", null, b => b.WarningWindow = warning));
            Wire(Make<ReClothes>("ReClothes"));
            CharacterPanelUI panel = Wire(Make<CharacterPanelUI>("CharacterPanel"));
            GameObject uiRoot = Obj("UIRoot");
            // The property panel sits under UIRoot and gets that root's transform and the
            // character panel.
            Wire(Make<EquipPropertyPanelUI>("Equip_Property_Panel", uiRoot, p => { p.WarningWindow = warning; p.myC_PanelUI = panel; p.myUIRoot = uiRoot.transform; }));
            Wire(Make<BuyPotionUI>("PotionShop", null, p => p.WarningWindow = warning));
            Wire(Make<SkillStudyControlUI>("SkillPanel", null, s =>
            {
                s.WarningWindow = warning;
                s.MenuGa = Obj("MenuGa", s.gameObject);
                s.LrarnButton = Presses(Obj("LrarnButton", s.MenuGa), s, "LearnSkillButton");
                s.ShortcutsButton = Presses(Obj("ShortcutsButton", s.MenuGa), s, "ClickPlaceSkillIcon");
            }), 7);
            MapControlUI map = Make<MapControlUI>("Map", null, m => m.WarningWindow = warning);
            map.LevelBack1 = Obj("LevelBack1", map.gameObject);
            map.LevelBack2 = Obj("LevelBack2", map.gameObject);
            map.MapForms = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                // Chapter i sits at x = 200 * i - 600, from -600 to 600, and calls
                // OnClickBigLevelA to OnClickBigLevelG; its lock is a sibling at the same x with z
                // -1 and a 180 by 180 collider, so while the lock is active Cover refuses the
                // chapter's press (offset 0, within 90).
                Presses(Obj("Chapter" + (i + 1), map.LevelBack1, 200 * i - 600), map, "OnClickBigLevel" + (char)('A' + i));
                map.MapForms[i] = Make<UISprite>("ChapterLock" + (i + 1), map.LevelBack1, s => s.spriteName = "Lock").gameObject;
                map.MapForms[i].transform.localPosition = new Vector3(200 * i - 600, 0, -1);
                Add<BoxCollider>(map.MapForms[i], b => b.size = new Vector3(180, 180, 1));
            }
            map.CombatIconOn = new GameObject[9];
            map.CombatNewLabel = new UILabel[9];
            for (int i = 0; i < 9; i++)
            {
                // Nine stages calling OnClickLittleLevelA to OnClickLittleLevelI, each with a
                // sprite named Stage1 to Stage9, a UIButton and a label.
                map.CombatIconOn[i] = Presses(Obj("Stage" + (i + 1), map.LevelBack2), map, "OnClickLittleLevel" + (char)('A' + i));
                Add<UISprite>(map.CombatIconOn[i], s => s.spriteName = "Stage" + (i + 1));
                Add<UIButton>(map.CombatIconOn[i]);
                map.CombatNewLabel[i] = Make<UILabel>("CombatNewLabel" + (i + 1), map.CombatIconOn[i]);
            }
            map.LoadLevelWindow = Obj("LoadLevelWindow", map.gameObject);
            // Fight calls LoadLevel and also carries a LoadScreen aimed at Level.
            map.WindowFightGa = Presses(Obj("Fight", map.LoadLevelWindow), map, "LoadLevel");
            Add<LoadScreen>(map.WindowFightGa, l => l.ScreenName = "Level");
            map.WindowLoadLevelLab = Make<UILabel>("WindowLoadLevelLab", map.LoadLevelWindow);
            map.WindowUnlockLevelLab = Make<UILabel>("WindowUnlockLevelLab", map.LoadLevelWindow);
            map.WindowModelLab = Make<UILabel>("WindowModelLab", map.LoadLevelWindow);
            // Fields set above are kept; Wire gives the map's other empty arrays nine entries.
            Wire(map, 9);
            Button("TestLevelButton", "TestLevel");
        }

        static GameObject Grid(string name, GameObject parent)
        {
            return Make<UIGrid>(name, parent).gameObject;
        }

        static void TestLevel()
        {
            Camera();
            // testLevel's a1 and a2 both start at 1.
            Make<testLevel>("testLevel", null, t => { t.a1 = 1; t.a2 = 1; });
            LoadScreen load = Make<LoadScreen>("LoadScreen", null, l => l.ScreenName = "Level");
            // The LoadScreen presses itself, so PressedBy records OwnPress for LoadGameScreen.
            Presses(load.gameObject, load, "LoadGameScreen");
        }

        static void Level()
        {
            GameObject uiRoot = Obj("UIRoot");
            // The UI root is scaled by 2 / screen height, so on a 720 pixel screen one UI unit is
            // 1/360 of a world unit.
            uiRoot.transform.localScale = Vector3.one * (2f / UnityEngine.Screen.height);
            GameObject uiCamera = Obj("UICamera", uiRoot);
            Add<UnityEngine.Camera>(uiCamera);
            Add<UICamera>(uiCamera);
            JoystackControlUI joystick = Make<JoystackControlUI>("Joystick", uiRoot);
            joystick.transform.localPosition = new Vector3(-400, -200, 0);

            GameObject characterControl = Obj("CharacterControl");
            Add<CharacterControl>(characterControl, c =>
            {
                c.myJoystack = joystick;
                // The fighter is created at (-2, -0.5); MoveLeftUP sits at (-4, 0.5).
                c.CharacterCreatePosi = Obj("CharacterCreatePosi", null, -2f, -0.5f).transform;
                c.MoveLeftUP = Obj("MoveLeftUP", null, -4f, 0.5f).transform;
                // Seven skill cooldowns from 3 to 15 s, and 5 s each for the HP and MP potions.
                c.SkillCoolingTime = new[] { 3f, 4f, 6f, 8f, 10f, 12f, 15f };
                c.RevocerHPAndMPCoolingTime = new[] { 5f, 5f };
                // A two-entry array of nulls is not empty, so Wire fills both entries instead of
                // making three; every other empty array gets three.
                c.RevocerHPAndMPCoolingShadeUI = new UISprite[2];
                Wire(c, 3);
                // The HUD effect starts invisible and every cooldown shade starts at fill 0.
                c.HUDEffect.alpha = 0f;
                foreach (UISprite shade in c.SkillCoolingShadeUI) shade.fillAmount = 0f;
                foreach (UISprite shade in c.RevocerHPAndMPCoolingShadeUI) shade.fillAmount = 0f;
                Add<TweenAlpha>(c.HUDEffect.gameObject);
                Add<UIPlayTween>(c.HUDEffect.gameObject);
                // The return-to-town button opens GamePrepare and starts hidden.
                Opens(c.DeathReturnTown, "GamePrepare").SetActive(false);
            });
            Add<CharacterAttackControl>(characterControl, a => { a.DamageEffect = Prefabs.Named["PlayerDamageEffect"]; a.LevelEffect = Prefabs.Named["LevelEffect"]; });
            Wire(Add<CharacterHDTextControl>(characterControl, h => h.HDTextGa = Prefabs.Named["HDText"]), 3);
            Add<CharacterParticlePlay>(characterControl, p =>
            {
                p.AttackParticleS = new GameObject[5];
                p.SkillParticleS = new GameObject[15];
                // All 5 attack and 15 skill particle slots share the one Particle prefab.
                for (int i = 0; i < p.AttackParticleS.Length; i++) p.AttackParticleS[i] = Prefabs.Named["Particle"];
                for (int i = 0; i < p.SkillParticleS.Length; i++) p.SkillParticleS[i] = Prefabs.Named["Particle"];
            });
            Add<AudioSource>(characterControl);

            GameObject cam = Camera("MoveCamera");
            Add<CameraControl>(cam, c => { c.CharacterCamera = cam.transform; c.myControl = characterControl.GetComponent<CharacterControl>(); c.LimitPosi = new System.Collections.Generic.List<Vector3>(); });
            // Six camera limits along y = -1.5 at x = 0, 2.5, 5, 7.5, 10 and 12.5; CameraControl
            // gets an empty LimitPosi list.
            for (int i = 1; i <= 6; i++) Obj("CameraLimitMove" + i, null, (i - 1) * 2.5f, -1.5f);

            Wire(Make<EnemyCreateControl>("EnemyParent"));
            BossHPBarControl boss = Make<BossHPBarControl>("BossHPUI", null, b => b.ShowGa = Obj("ShowGa", b.gameObject));
            // ShowGa is made first so Wire puts the boss bar's filled children under it.
            Wire(boss, 0, boss.ShowGa);
            boss.BarColorList = new[] { Color.red, new Color(1, 0.6f, 0), new Color(1, 1, 0), Color.green, Color.blue };
            PassLevelControlUI pass = Make<PassLevelControlUI>("LevelControl", null, p =>
            {
                p.TimeScale = 0.2f; p.FanPaiDelayTime = 1f; p.SurplusTime = 5f; p.SlowSpeedTimeS = 1f;
                p.FanPaiGa = Obj("FanPaiGa", p.gameObject);
                p.ReturnTownGa = Obj("ReturnTownGa", p.gameObject);
            });
            // The cards' parent FanPaiGa exists before Wire, which puts the filled children, the
            // two row masks among them, under it and gives empty arrays four entries.
            Wire(pass, 4, pass.FanPaiGa);
            Add<UIPlayTween>(pass.FanPaiGa);
            Opens(pass.ReturnTownGa, "GamePrepare");
            for (int i = 0; i < 8; i++)
            {
                // Cards 0 to 3 are Common1 to Common4 at y 150, cards 4 to 7 Advanced1 to
                // Advanced4 at y -150, with x = 200 * (i % 4) - 300; card 5 is Advanced2 at (-100,
                // -150). Each calls the method of its own name on pass.
                string card = (i < 4 ? "Common" : "Advanced") + (i % 4 + 1);
                Presses(Obj(card, pass.FanPaiGa, 200 * (i % 4) - 300, i < 4 ? 150 : -150), pass, card);
            }
            foreach (GameObject mask in new[] { pass.BoxCollideShadeCommon, pass.BoxCollideShadeAdvanced })
            {
                // Each mask sits on its row at z -1, and its 800 by 200 collider covers offsets up
                // to 400 in x and 100 in y, so all four cards of that row at x from -300 to 300;
                // the masks start hidden.
                mask.transform.localPosition = new Vector3(0, mask == pass.BoxCollideShadeCommon ? 150 : -150, -1);
                Add<BoxCollider>(mask, b => b.size = new Vector3(800, 200, 1));
                mask.SetActive(false);
            }
            // The info panel writes its lines to a UITextList child.
            Make<InfoControl>("Info", null, i => i.textL = Make<UITextList>("InfoList", i.gameObject));
        }
    }
}
