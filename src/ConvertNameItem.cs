/*
 * Translates fixed Chinese item keys into English display names through exact string matches, and
 * keeps one shared instance alive across scene loads. Awake registers the first instance as
 * Instance and destroys any later copy, so callers reach the lookups through
 * ConvertNameItem.Instance once a scene has woken it. NameItem covers only weapon keys and
 * OtherItem only base names. ConverAll covers both, plus keys formed by appending a slot suffix to
 * a base name. Every lookup keeps no state and returns the literal Item for any key it does not
 * list.
 */
using UnityEngine;

    public class ConvertNameItem : MonoBehaviour
    {
        /// <summary>
        /// Holds the surviving instance. It stays null until the first Awake runs, so reading
        /// Instance earlier yields null, and calling a method through it throws
        /// NullReferenceException.
        /// </summary>
        private static ConvertNameItem m_instance;
        /// <summary>
        /// Callers can only read this property; only Awake assigns the backing field.
        /// </summary>
        public static ConvertNameItem Instance { get { return m_instance; } }
        /// <summary>
        /// Runs once per component as its object loads. When several copies exist across scenes,
        /// the first one to wake is kept and the rest are removed.
        /// </summary>
        void Awake()
        {

            // Only the first instance registers itself. DontDestroyOnLoad keeps its GameObject
            // through later scene loads, so Instance stays valid afterwards.
            if (m_instance == null)
            {
                m_instance = this;
                DontDestroyOnLoad(gameObject);
            }

            else
            {
                // A later copy, for example one in a scene that is loaded again, destroys its
                // whole GameObject at once, including any other components on it, so Instance
                // keeps pointing at the first object.
                DestroyImmediate(gameObject);
            }
        }
        /// <summary>
        /// Maps weapon keys to display names. The switch compares whole strings exactly and
        /// case-sensitively, so extra whitespace or a partial key misses every case. A null
        /// argument also reaches default: NameItem(null) returns Item.
        /// </summary>
        public string NameItem(string m_name)
        {
            switch (m_name)
            {
                case "不二刀":
                    {
                        // Each return leaves the switch directly, so no break is needed; the
                        // braces only scope each case body.
                        return "BroadSword";
                    }
                case "三尺剑":
                    {
                        return "BLADES OF ATTACK";
                    }
                case "三尖两刃刀":
                    {
                        return "CLAYMORE";
                    }
                case "七尺刀":
                    {
                        return "JAVELIN";
                    }
                // This key ends with a space, so only input carrying that trailing space returns
                // BLADE OF ALACRITY. The same text without the space falls through to Item.
                case "绝圣刀 ":
                    {
                        return "BLADE OF ALACRITY";
                    }
                case "神修剑":
                    {
                        return "SHADOW BLADE";
                    }
                case "鳞绝魔剑":
                    {
                        return "YASHA";
                    }
                case "冷月弯刀":
                    {
                        return "ECHO SABRE";
                    }
                case "八锥刀":
                    {
                        return "SANGE";
                    }
                case "焚天剑":
                    {
                        return "RADIANCE";
                    }
                case "明武刀":
                    {
                        return "DAEDALUS";
                    }
                // This key is also stored with a trailing space, so input without it gives Item
                // rather than BUTTERFLY.
                case "斩龙刃 ":
                    {
                        return "BUTTERFLY";
                    }
                case "狂风沙卷刀":
                    {
                        return "EAGLESONG";
                    }
                case "地煞潜龙剑":
                    {
                        return "DESOLATOR";
                    }
                case "影鳞":
                    {
                        return "DIVINE RAPIER";
                    }
                default:
                    // No listed case returns Item, so a result equal to Item always means the key
                    // was not found.
                    return "Item";
            }
        }
        /// <summary>
        /// Maps bare base names, the same strings ConverAll uses as prefixes for slot keys. No
        /// weapon or suffixed keys are listed here, so the Silk jacket key returns Item from this
        /// method but Silk Jacket from ConverAll.
        /// </summary>
        public string OtherItem(string name)
        {
            // String switch matching is ordinal and does not apply culture rules. Characters that
            // look alike but have different code points, such as full-width forms, therefore do
            // not match.
            switch (name)
            {
                case "匠人":
                    {
                        return "Handmade";
                    }
                case "蚕丝":
                    {
                        return "Silk";
                    }
                case "印纹":
                    {
                        return "Delicate";
                    }
                case "圣日":
                    {
                        return "Holy";
                    }
                case "闲者":
                    {
                        return "Senior";
                    }
                case "精灵祝福":
                    {
                        return "Wizard";
                    }
                case "沙狐":
                    {
                        return "Corsac";
                    }
                case "羽灵":
                    {
                        return "Yu Ling";
                    }
                case "星纹":
                    {

                        return "Super star";
                    }
                case "破曦":
                    {

                        return "God";
                    }
                case "寂魂祈日":
                    {

                        return "Xmode";
                    }
                case "月海碧魔":
                    {

                        return "AXN";
                    }
                case "龙衿":
                    {
                        return "Long Gum";
                    }
                case "玄武岩":
                    {

                        return "Basalt";
                    }
                case "凝血":
                    {

                        return "ORB";
                    }
                case "水神":
                    {
                        return "HEART";
                    }
                default:
                    // Same fallback as NameItem: a missing or null name gives Item.
                    return "Item";
            }
        }
        /// <summary>
        /// One lookup over every key. The weapon cases repeat NameItem's table, the base names
        /// repeat OtherItem's keys, and each slot section below adds keys built as a base name plus
        /// a fixed suffix. The tables are separate copies, so editing a key or result here does not
        /// change NameItem or OtherItem, and the reverse holds too. C# rejects duplicate case
        /// labels at compile time, so each key can appear only once in this method.
        /// </summary>
        public string ConverAll(string name)
        {
            switch (name)
            {
                case "不二刀":
                    {
                        return "BroadSword";
                    }
                case "三尺剑":
                    {
                        return "BLADES OF ATTACK";
                    }
                case "三尖两刃刀":
                    {
                        return "CLAYMORE";
                    }
                case "七尺刀":
                    {
                        return "JAVELIN";
                    }
                // Keeps the trailing space of NameItem's key, so plain text without the space
                // falls to Item.
                case "绝圣刀 ":
                    {
                        return "BLADE OF ALACRITY";
                    }
                case "神修剑":
                    {
                        return "SHADOW BLADE";
                    }
                case "鳞绝魔剑":
                    {
                        return "YASHA";
                    }
                case "冷月弯刀":
                    {
                        return "ECHO SABRE";
                    }
                case "八锥刀":
                    {
                        return "SANGE";
                    }
                case "焚天剑":
                    {
                        return "RADIANCE";
                    }
                case "明武刀":
                    {
                        return "DAEDALUS";
                    }
                // This key also matches only when the input ends with the space.
                case "斩龙刃 ":
                    {
                        return "BUTTERFLY";
                    }
                case "狂风沙卷刀":
                    {
                        return "EAGLESONG";
                    }
                case "地煞潜龙剑":
                    {
                        return "DESOLATOR";
                    }
                case "影鳞":
                    {
                        return "DIVINE RAPIER";
                    }

                // Bare base-name keys start here. The slot sections below use these same strings
                // as prefixes, and their results append a slot word to this section's result, so
                // Silk becomes Silk Jacket.
                case "匠人":
                    {
                        return "Handmade";
                    }
                case "蚕丝":
                    {
                        return "Silk";
                    }
                case "印纹":
                    {
                        return "Delicate";
                    }
                case "圣日":
                    {
                        return "Holy";
                    }
                case "闲者":
                    {
                        return "Senior";
                    }
                case "精灵祝福":
                    {
                        return "Wizard";
                    }
                case "沙狐":
                    {
                        return "Corsac";
                    }
                case "羽灵":
                    {
                        return "Yu Ling";
                    }
                case "星纹":
                    {

                        return "Super star";
                    }
                case "破曦":
                    {

                        return "God";
                    }
                case "寂魂祈日":
                    {

                        return "Xmode";
                    }
                case "月海碧魔":
                    {

                        // This base key returns AXN here, and the shoe, wristband and necklace
                        // results below build on that word.
                        return "AXN";
                    }
                case "龙衿":
                    {
                        return "Long Gum";
                    }
                case "玄武岩":
                    {

                        return "Basalt";
                    }
                case "凝血":
                    {

                        return "ORB";
                    }
                case "水神":
                    {
                        return "HEART";
                    }

                // Jacket keys are a base name plus a fixed suffix and return the base result plus
                // Jacket. Trace: the Holy base key followed by that suffix skips every weapon and
                // base case, because exact matching never accepts a prefix, and returns Holy
                // Jacket.
                case "匠人上装":
                    {
                        return "Handmade Jacket";
                    }
                case "蚕丝上装":
                    {
                        return "Silk Jacket";
                    }
                case "印纹上装":
                    {
                        return "Delicate Jacket";
                    }
                case "圣日上装":
                    {
                        return "Holy Jacket";
                    }
                case "闲者上装":
                    {
                        return "Senior Jacket";
                    }
                case "精灵祝福上装":
                    {
                        return "Wizard Jacket";
                    }
                case "沙狐上装":
                    {
                        return "Corsac Jacket";
                    }
                case "羽灵上装":
                    {
                        return "Yu Ling Jacket";
                    }
                case "星纹上装":
                    {

                        return "Super star Jacket";
                    }
                case "破曦上装":
                    {

                        return "God Jacket";
                    }
                case "寂魂祈日上装":
                    {

                        return "Xmode Jacket";
                    }
                case "龙衿上装":
                    {
                        return "Long Gum Jacket";
                    }
                case "玄武岩上装":
                    {

                        return "Basalt Jacket";
                    }
                case "凝血上装":
                    {

                        return "ORB Jacket";
                    }
                case "水神上装":
                    {
                        return "HEART Jacket";
                    }

                // pant

                case "匠人下装":
                    {
                        // Pants keys put a different suffix on the same base names, so the Wizard
                        // base plus that suffix returns Wizard Pants.
                        return "Handmade Pants";
                    }
                case "蚕丝下装":
                    {
                        return "Silk Pants";
                    }
                case "印纹下装":
                    {
                        return "Delicate Pants";
                    }
                case "圣日下装":
                    {
                        return "Holy Pants";
                    }
                case "闲者下装":
                    {
                        return "Senior Pants";
                    }
                case "精灵祝福下装":
                    {
                        return "Wizard Pants";
                    }
                case "沙狐下装":
                    {
                        return "Corsac Pants";
                    }
                case "羽灵下装":
                    {
                        return "Yu Ling Pants";
                    }
                case "星纹下装":
                    {

                        return "Super star Pants";
                    }
                case "破曦下装":
                    {

                        return "God Pants";
                    }
                case "寂魂祈日下装":
                    {

                        return "Xmode Pants";
                    }
                case "龙衿下装":
                    {
                        return "Long Gum Pants";
                    }
                case "玄武岩下装":
                    {

                        return "Basalt Pants";
                    }
                case "凝血下装":
                    {

                        return "ORB Pants";
                    }
                case "水神下装":
                    {
                        return "HEART Pants";
                    }
                //shoes
                case "匠人鞋子":
                    {
                        // Shoe keys follow the same pattern with their own suffix. A base name
                        // absent from this list, or a mistyped suffix, returns Item rather than a
                        // partial match.
                        return "Handmade Shoes";
                    }
                case "蚕丝鞋子":
                    {
                        return "Silk Shoes";
                    }
                case "印纹鞋子":
                    {
                        return "Delicate Shoes";
                    }
                case "圣日鞋子":
                    {
                        return "Holy Shoes";
                    }
                case "闲者鞋子":
                    {
                        return "Senior Shoes";
                    }
                case "精灵祝福鞋子":
                    {
                        return "Wizard Shoes";
                    }
                case "沙狐鞋子":
                    {
                        return "Corsac Shoes";
                    }
                case "羽灵鞋子":
                    {
                        return "Yu Ling Shoes";
                    }
                case "星纹鞋子":
                    {

                        return "Super star Shoes";
                    }
                case "破曦鞋子":
                    {

                        return "God Shoes";
                    }
                case "寂魂祈日鞋子":
                    {

                        return "Xmode Shoes";
                    }
                case "月海碧魔鞋子":
                    {

                        return "AXN Shoes";
                    }
                case "龙衿鞋子":
                    {
                        return "Long Gum Shoes";
                    }
                case "玄武岩鞋子":
                    {
                       
                        return "Basalt Shoes";
                    }
                case "凝血鞋子":
                    {

                        return "ORB Shoes";
                    }
                case "水神鞋子":
                    {
                        return "HEART Shoes";
                    }
                // end shoes

                case "匠人护腕":
                    {
                        // Wristband keys: the Basalt base plus the wristband suffix returns Basalt
                        // Wristband.
                        return "Handmade Wristband";
                    }
                case "蚕丝护腕":
                    {
                        return "Silk Wristband";
                    }
                case "印纹护腕":
                    {
                        return "Delicate Wristband";
                    }
                case "圣日护腕":
                    {
                        return "Holy Wristband";
                    }
                case "闲者护腕":
                    {
                        return "Senior Wristband";
                    }
                case "精灵祝福护腕":
                    {
                        return "Wizard Wristband";
                    }
                case "沙狐护腕":
                    {
                        return "Corsac Wristband";
                    }
                case "羽灵护腕":
                    {
                        return "Yu Ling Wristband";
                    }
                case "星纹护腕":
                    {

                        return "Super star Wristband";
                    }
                case "破曦护腕":
                    {

                        return "God Wristband";
                    }
                case "寂魂祈日护腕":
                    {

                        return "Xmode Wristband";
                    }
                case "月海碧魔护腕":
                    {

                        return "AXN Wristband";
                    }
                case "龙衿护腕":
                    {
                        return "Long Gum Wristband";
                    }
                case "玄武岩护腕":
                    {

                        return "Basalt Wristband";
                    }
                case "凝血护腕":
                    {

                        return "ORB Wristband";
                    }
                case "水神护腕":
                    {
                        return "HEART Wristband";
                    }
                // neclack
                case "匠人项链":
                    {
                        // Necklace keys form the last section. The suffix must follow the base
                        // name directly, because a space or any other character between them
                        // breaks the exact match.
                        return "Handmade Necklace";
                    }
                case "蚕丝项链":
                    {
                        return "Silk Necklace";
                    }
                case "印纹项链":
                    {
                        return "Delicate Necklace";
                    }
                case "圣日项链":
                    {
                        return "Holy Necklace";
                    }
                case "闲者项链":
                    {
                        return "Senior Necklace";
                    }
                case "精灵祝福项链":
                    {
                        return "Wizard Necklace";
                    }
                case "沙狐项链":
                    {
                        return "Corsac Necklace";
                    }
                case "羽灵项链":
                    {
                        return "Yu Ling Necklace";
                    }
                case "星纹项链":
                    {

                        return "Super star Necklace";
                    }
                case "破曦项链":
                    {

                        return "God Necklace";
                    }
                case "寂魂祈日项链":
                    {

                        return "Xmode Necklace";
                    }
                case "月海碧魔项链":
                    {

                        return "AXN Necklace";
                    }
                case "龙衿项链":
                    {
                        return "Long Gum Necklace";
                    }
                case "玄武岩项链":
                    {

                        return "Basalt Necklace";
                    }
                case "凝血项链":
                    {

                        return "ORB Necklace";
                    }
                case "水神项链":
                    {
                        return "HEART Necklace";
                    }
                default:
                    // Anything not matched in any section, including null, lands here and returns
                    // Item.
                    return "Item";
            }
        }
    }
