/*
 * The prefabs the scripts load by path or name in their inspector fields: fighter, hair and weapon
 * models, the 24 monsters, drops, HP bars, floating numbers, effects and shop and backpack items.
 * Art is a blank placeholder: each is an object with the components and children the code uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
    /// <summary>
    /// Registers every prefab the scene scripts load. Register clears Named, fills it with shared
    /// shadows, effects, HP bars and shop and backpack cells, then registers fighter, hair and
    /// weapon models and monsters under their resource paths; each prefab is a factory handed to
    /// Engine.Prefab. Fighters and monsters share the body layout from Body, driven by
    /// AnimatorControllers whose states carry clip names and lengths in seconds. Monster attacks
    /// are read from an XML table in the Resources folder beside the program. Entries such as
    /// Shade, DropEffect, HDBar and Arrow are registered before the factories that read them from
    /// Named.
    /// </summary>
    static class Prefabs
    {
        /// <summary>
        /// The four class-and-sex folder names; each gets ten fighter models and five hair models
        /// below.
        /// </summary>
        public static readonly string[] Classes = { "MJK_Man", "MJK_Woman", "SJS_Man", "SJS_Woman" };
        /// <summary>
        /// Prefabs looked up by name, not by path, by the factories and scene builders.
        /// </summary>
        public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();

        /// <summary>
        /// Builds a prefab that a DelayedDisable turns off after seconds, stores it in Named under
        /// its name and returns it.
        /// </summary>
        static GameObject Effect(string name, float seconds = 0.5f)
        {
            return Named[name] = Engine.Prefab(null, () => { GameObject go = Obj(name); Add<DelayedDisable>(go, d => d.delayedTime = seconds); return go; });
        }

        /// <summary>
        /// Attack1 to Attack3 play the same 0.5 s Attack clip, with Attack2 tied by after: to
        /// Attack1 and Attack3 to Attack2; Death has stay: set and Run loops.
        /// </summary>
        static AnimatorController Fighter()
        {
            AnimatorController c = new AnimatorController("Idle").Add("Death", "Death", 1f, stay: true).Add("Damage", "Damage", 0.4f)
                .Add("Attack2", "Attack", 0.5f, after: "Attack1").Add("Attack3", "Attack", 0.5f, after: "Attack2").Add("Attack1", "Attack", 0.5f)
                .Add("RunSkill", "RunSkill", 0.6f);
            // Seven skill states of 1 s each, Skill1 to Skill7, the same count as the seven
            // cooldowns the Level scene gives CharacterControl.
            for (int i = 1; i <= 7; i++) c.Add("Skill" + i, "Skill" + i, 1f);
            return c.Add("Run", "Run", 1f, loop: true);
        }

        /// <summary>
        /// A monster's states: one Attack of 1 s, two skills of 1.2 s, plus the shared Death,
        /// Damage and looping Run.
        /// </summary>
        static AnimatorController Enemy()
        {
            return new AnimatorController("Idle").Add("Death", "Death", 1f, stay: true).Add("Damage", "Damage", 0.4f)
                .Add("Attack", "Attack", 1f).Add("Skill1", "Skill1", 1.2f).Add("Skill2", "Skill2", 1.2f).Add("Run", "Run", 1f, loop: true);
        }

        /// <summary>
        /// The controller on a body's Damage child, which starts in Origin.
        /// </summary>
        static AnimatorController HitReaction()
        {
            AnimatorController c = new AnimatorController("Origin").Add("EmptyDamage", "EmptyDamage", 0.2f);
            for (int i = 1; i <= 7; i++) c.Add("Damage" + i, "Damage" + i, 0.4f);
            for (int i = 1; i <= 3; i++) c.Add("Attack" + i, "Attack" + i, 0.3f);
            return c;
        }

        /// <summary>root → hit-reaction child (Animator, DamageAnimControl) → model (Animator) with a shadow.</summary>
        static GameObject Body(GameObject root, AnimatorController model)
        {
            GameObject damage = Obj("Damage", root);
            Add<Animator>(damage, a => a.controller = HitReaction());
            Add<DamageAnimControl>(damage);
            GameObject body = Obj("Model", damage);
            Add<Animator>(body, a => a.controller = model);
            // ShadeCreate reads both of its prefabs from Named, so Shade and ShadePosiY must be
            // registered before any body is built.
            Add<ShadeCreate>(body, s => { s.Shade = Named["Shade"]; s.ShadePosiY = Named["ShadePosiY"]; });
            return body;
        }

        public static void Register()
        {
            // Named is static, so each Register begins from an empty table.
            Named.Clear();
            Named["Shade"] = Engine.Prefab(null, () => Obj("Shade"));
            Named["ShadePosiY"] = Engine.Prefab(null, () => Obj("ShadePosiY"));
            // Four effects with the default 0.5 s lifetime.
            foreach (string e in new[] { "LevelEffect", "PlayerDamageEffect", "DropEffect", "Particle" }) Effect(e);
            // Each hit spark gets a random z rotation and a scale from 0.8 to 1.2 on every axis,
            // and switches off after 0.5 s.
            Named["DamageEffect"] = Engine.Prefab(null, () => Make<RandomInitRotation>("DamageEffect", null, r =>
            {
                Add<DelayedDisable>(r.gameObject, d => d.delayedTime = 0.5f);
                r.objectTran = r.transform;
                r.RotaZ = true;
                r.ScaleXMin = r.ScaleYMin = r.ScaleZMin = 0.8f;
                r.ScaleXMax = r.ScaleYMax = r.ScaleZMax = 1.2f;
            }).gameObject);
            Named["EnemyParticle"] = Engine.Prefab(null, () => Make<EnemyParticleInit>("EnemyParticle", null, p => Add<DelayedDisable>(p.gameObject, d => d.delayedTime = 0.5f)).gameObject);
            // A ranged monster's shot: it starts 0.3 forward in z, Flight moves it 4 units a
            // second, and it switches off after 1.5 s, so it travels at most 6 units.
            Named["Arrow"] = Engine.Prefab(null, () =>
            {
                GameObject arrow = Make<EnemyParticleInit>("Arrow", null, p => p.OffsetPist = new Vector3(0, 0, 0.3f)).gameObject;
                Add<DelayedDisable>(arrow, d => d.delayedTime = 1.5f);
                Add<Flight>(arrow);
                Add<EnemyMoveAttack>(arrow, m => m.MovePosi = arrow.transform);
                return arrow;
            });
            // A floating number: one UILabel that switches off after 1 s.
            Named["HDText"] = Engine.Prefab(null, () => { HPTextUI t = Make<HPTextUI>("HDText"); t.label = Add<UILabel>(t.gameObject); Add<DelayedDisable>(t.gameObject, d => d.delayedTime = 1f); return t.gameObject; });
            // Wire gives the bar a child for each of its empty UI fields.
            Named["HDBar"] = Engine.Prefab(null, () => Wire(Make<HPBarUI>("HDBar")).gameObject);

            foreach (string type in Classes)
            {
                // Ten models per class, under paths such as CharacterModel/MJK_Man/MJK_Man3.
                for (int n = 0; n < 10; n++)
                    Engine.Prefab("CharacterModel/" + type + "/" + type + n, () =>
                    {
                        GameObject root = Obj(type + n);
                        GameObject body = Body(root, Fighter());
                        Add<CharacterAutoReClothes>(root, r =>
                        {
                            // The weapon hangs from Hand, and the hair mesh and renderer sit on
                            // the Model child, where the clothing script swaps them.
                            r.WeaponPosi = Obj("Hand", body).transform;
                            r.HairMesh = Make<MeshFilter>("Hair", body);
                            r.HairRenderer = Add<Renderer>(r.HairMesh.gameObject);
                        });
                        return root;
                    });
                // Five hair models per class, each mesh named HairMesh0 to HairMesh4, the name
                // Screen prints for the hair in town.
                for (int n = 0; n < 5; n++)
                    Engine.Prefab("CharacterModel/" + type + "/HairModel/HairModel" + n,
                        () => Make<MeshPrefab>("HairModel" + n, null, m => m.mesh = new Mesh { name = "HairMesh" + n }).gameObject);
            }
            // The bounds are inclusive: 17 common weapons, numbered 0 to 16, and 9 orange ones, 0
            // to 8.
            for (int n = 0; n <= 16; n++) Engine.Prefab("CharacterModel/Weapon/Common/Weapon" + n, () => Obj("Weapon" + n));
            for (int n = 0; n <= 8; n++) Engine.Prefab("CharacterModel/Weapon/Orange/Weapon" + n, () => Obj("OrangeWeapon" + n));

            // One drop prefab per DropGoodsEnum value; every monster gets this same array as
            // DropGoodsUIGa.
            GameObject[] drops = new GameObject[4];
            // Only drops 1 and 2 get a text; the others keep the label Wire made.
            string[] dropNames = { null, "HP bottle", "Mana bottle", null };
            for (int i = 0; i < drops.Length; i++)
                drops[i] = Engine.Prefab(null, () =>
                {
                    DropGoods d = Wire(Make<DropGoods>("Drop" + (DropGoodsEnum)i));
                    d.DropEffectGa = Named["DropEffect"];
                    if (dropNames[i] != null) d.GoodsName.text = dropNames[i];
                    return d.gameObject;
                });

            XmlDocument attacks = new XmlDocument();
            // Each monster's attacks come from its element directly under the table's root, found
            // by the monster's name.
            attacks.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "怪物技能攻击.xml"));
            // Three families of 7, 5 and 12 monsters, 24 in all; the index in names becomes the
            // number in the path, so the second Skeleton name is registered as
            // Enemy/Skeleton/Skeleton1.
            string[] families = { "MicroMonsters", "Skeleton", "MonsterBaseTeam" };
            string[][] names = {
                new[] { "小飞龙", "小幽灵", "木乃伊胎", "哥布林仔", "小骷髅", "冰源熊仔", "变异木乃伊" },
                new[] { "骷髅兵", "骷髅弓箭兵", "幽灵将军", "亡灵骷髅", "骷髅盾牌兵" },
                new[] { "低级暗黑精灵", "中级暗黑精灵", "高级暗黑精灵", "低级野蛮兽", "中级野蛮兽", "高级野蛮兽",
                        "低级钢铁巨魔", "中级钢铁巨魔", "高级钢铁巨魔", "低级矮人剑客", "中级矮人剑客", "高级矮人剑客" } };
            for (int f = 0; f < families.Length; f++)
                for (int n = 0; n < names[f].Length; n++)
                {
                    XmlElement monster = (XmlElement)attacks.DocumentElement.SelectSingleNode(names[f][n]);
                    Engine.Prefab("Enemy/" + families[f] + "/" + families[f] + n, () => Monster(families[f] + n, monster, drops));
                }

            // A shop cell: Equip plus ShopGoodsShowUI with its empty UI fields filled by Wire.
            Named["Shop_x"] = Engine.Prefab(null, () => { GameObject go = Obj("Shop_x"); Add<Equip>(go); Wire(Add<ShopGoodsShowUI>(go)); return go; });
            Named["Goods_X"] = Engine.Prefab(null, () =>
            {
                GameObject go = Obj("Goods_X");
                Add<Equip>(go);
                // The backpack cell's FixOut child starts hidden.
                KnapsackGoodsShowUI show = Wire(Add<KnapsackGoodsShowUI>(go));
                show.FixOut.name = "FixOut";
                show.FixOut.gameObject.SetActive(false);
                return go;
            });
        }

        /// <summary>
        /// Builds one monster whose attack arrays all follow the order of the attacks in its table.
        /// </summary>
        static GameObject Monster(string name, XmlElement table, GameObject[] drops)
        {
            List<XmlElement> states = new List<XmlElement>();
            // Only child elements with a Lenght attribute count as attacks.
            foreach (XmlElement e in table.ChildNodes) if (e.HasAttribute("Lenght")) states.Add(e);
            GameObject root = Obj(name);
            root.tag = "EnemyTag";
            Add<EnemyProperty>(root);
            Add<EnemyAI>(root);
            Add<EnemyAttackControl>(root, a =>
            {
                a.AttackType = new AttackTypeEnum[states.Count];
                // An attack reaches 0.1 less than its Lenght: a Lenght of 1.5 gives a range of
                // 1.4.
                a.MaxAttackDist = states.ConvertAll(s => float.Parse(s.GetAttribute("Lenght")) - 0.1f).ToArray();
                a.AttackNameStr = states.ConvertAll(s => s.Name).ToArray();
                a.AttackAnimPlayerTime = states.ConvertAll(s => 0.3f).ToArray();
                // An empty or missing Damage attribute gives the Arrow shot, any other value the
                // EnemyParticle effect.
                a.AttackParticle = states.ConvertAll(s => Named[s.GetAttribute("Damage") == "" ? "Arrow" : "EnemyParticle"]).ToArray();
                a.DamageEffect = Named["DamageEffect"];
                a.DropGoodsUIGa = drops;
            });
            // The HP child spawns its bar and numbers at its own place.
            Make<HPTextControl>("HP", root, h => { h.HDBarGa = Named["HDBar"]; h.HDTextGa = Named["HDText"]; h.CreatePosi = h.transform; });
            Body(root, Enemy());
            return root;
        }
    }

    /// <summary>The flight of an arrow, which a clip plays in the game: forward at a steady speed.</summary>
    class Flight : MonoBehaviour
    {
        /// <summary>
        /// Moves 4 units a second along the object's facing, rotated from local z into world space;
        /// a 1/30 s frame moves it about 0.13.
        /// </summary>
        void Update() { transform.position += transform.rotation * new Vector3(0, 0, 4f * Time.deltaTime); }
    }
}
