/*
 * Defines the fixed set of character-creation traits as a name-keyed table of Rune records, then
 * turns that table into a list of UI buttons. The table is a static field, so it is built once
 * when the type is first used and is shared by every instance; Start reads it but does not change
 * it. For each entry, Start clones the button prefab, parents it under this object and names it by
 * the key. It hands the clone its Rune before asking it to update. Finally it sets this object's
 * height from its child count so the panel fits its contents.
 */
using UnityEngine;

/// <summary>
/// Unity calls Start once, before the object's first frame update and only while the component is
/// enabled, so each instance builds its buttons a single time. Every instance reads the same static
/// table, so a second TraitManager in the scene builds its own full copy of the same list under its
/// own object.
/// </summary>
public class TraitManager : MonoBehaviour {
    /// <summary>
    /// This is the prefab cloned once per table entry. As a public field it is serialized by Unity
    /// and shown in the Inspector, and Instantiate throws if it is left empty. Its root object must
    /// carry a CreationTraitButton, because Start calls GetComponent on the clone itself, which
    /// does not search children, and uses the result without a null check. The clones become direct
    /// children of this panel, and each one counts toward the height worked out at the end of
    /// Start.
    /// </summary>
    public GameObject traitButton;

    /// <summary>
    /// This table holds every trait offered at creation, and each key repeats the entry's Name. The
    /// collection initializer calls Add for each pair, so a repeated key throws while the static
    /// field is being built. That surfaces as a TypeInitializationException on the first use of
    /// TraitManager rather than at the duplicate line. Each Rune sets only the properties it needs
    /// and leaves the rest at Rune's own defaults. Granted values are signed amounts, and a stat
    /// may appear beside its Max form with a different amount: Giant's Blood gives Strength 10 but
    /// MaxStrength 15. AppliesEffects entries are free text, and nothing here parses them.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, Rune> Runes = new System.Collections.Generic.Dictionary<string, Rune>()
    {
        {
            "Agile", new Rune()
            {
                Name = "Agile",
                Description = "You're slight of frame, and excel in tasks that involve coordination and deftness. Due to your build, you may not be as strong as others, but you're certainly more coordinated and agile.",
                CreationCost = 6,
                RuneCategory = "Dexterity",
                RequiredDexterity = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                { "Dexterity", 5 },
                { "MaxDexterity", 5 }
                }
            }
        },
        {
            "Ambidexterity" , new Rune()
            {
                Name = "Ambidexterity",
                Description = "I'm not left-handed either! You can use either hand with equal facility, whether writing, switching hands mid-combat, or using two weapons at once to overcome a foe.",
                CreationCost = 12,
                RequiredDexterity = 50,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter" },
                AppliesEffects = new System.Collections.Generic.List < string >
            {
                "This entity can wield weapons in both hands. Note: Ambidexterity may also be granted from the two discipline runes; Sun Dancer and Blade Weaver."
            }
            }
        },
        {
            "Blacksmith's Apprentice" , new Rune()
            {
                Name = "Blacksmith's Apprentice",
                Description = "An apprenticeship at the forge hammering and working metal with a master blacksmith made you stronger than most, though a bit slower of hand and wit.",
                CreationCost = 8,
                RuneCategory = "Apprentice",
                RequiredStrength = 40,
                 Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                { "Strength", 10 },
                { "MaxStrength", 10 },
                { "Dexterity", -5 },
                { "MaxDexterity", -5 },
                { "Intelligence", -5 },
                { "MaxIntelligence", -5 }
                }
            }
        },
        {
            "Blessed" , new Rune()
            {
                Name = "Blessed",
                Description = "You carry the favor of one or more of the Gods: through their blessings, your flesh can better endure divine wrath and holy power.",
                CreationCost = 4,
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Vampire" },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Holy Resistance: + 10"
                }
            }
        },
        {
            "Blood of the Desert" , new Rune()
            {
                Name = "Blood of the Desert",
                Description = "You've got a dash of the desert-dwelling Irekei blood in your veins, burning hot within you. Because of this, you've inherited a little of their famed resistance to heat and fire.",
                CreationCost = 4,
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Vampire" },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                "Fire Resistance: + 10"
                }
            }
        },
        {
            "Blood of the Dragon" , new Rune()
            {
                Name = "Blood of the Dragon",
                Description = "The khar'ika, the sacred blood fire of the Dragon, burns in your veins. Kindled by the flames of the sun, it shall ward your flesh from lesser flames forevermore!",
                CreationCost = 8,
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Irekei" },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Fire Resistance: + 10",
                    "Movement Speed: + 5%"
                }
            }
        },
        {
            "Blood of the North" , new Rune()
            {
                Name = "Blood of the North",
                Description = "The blood of the Northmen runs through your veins, making you resilient against frost and cold.",
                CreationCost = 4,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Cold Resistance: + 10"
                }
            }
        },
        {
            "Born in the Country" , new Rune()
            {
                Name = "Born in the Country",
                Description = "Born to a family of humble peasants, you spent your youth defending your home with peasant's weapons. Staves may not be flashy, but a length of hickory can still split skulls!",
                CreationCost = 4,
                RuneCategory = "Childhood",
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Dwarf", "Irekei"},
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Staff", 5 }
                }
            }
        },
        {
            "Born of the Ethyri" , new Rune()
            {
                Name = "Born of the Ethyri",
                Description = "The blood of ancient Ethyria runs in your veins. Blessed above all other Human kindred by the All-Father, you have inherited their renowned piety and resolve.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Human" },
                Granted = new System.Collections.Generic.Dictionary <string, int >
                {
                    { "Spirit", 5 },
                    { "MaxSpirit", 5 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Mana Recovery Rate: + 10%"
                }
            }
        },
        {
            "Born of the Gwendannen" , new Rune()
            {
                Name = "Born of the Gwendannen",
                Description = "The blood of the Gwendannen flows true in your veins. Like the Hill-men of old you are doughty and tough, as sturdy as stones and tough as deep tree roots.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Human" },
                Granted = new System.Collections.Generic.Dictionary <string, int >
                {
                    { "Constitution", 5 },
                    { "MaxConstitution", 5 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Stamina Recovery Rate: + 10%"
                }
            }
        },
        {
            "Born of the Invorri" , new Rune()
            {
                Name = "Born of the Invorri",
                Description = "The blood of the Invorri, Torvald's folk, flows strongly in your veins, bringing with it the strength and toughness of your Northmen ancestors.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Human" },
                Granted = new System.Collections.Generic.Dictionary <string, int >
                {
                    { "Strength", 5 },
                    { "MaxStrength", 5 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Health Recovery Rate: + 10%"
                }
            }
        },
        {
            "Born of the Irydnu" , new Rune()
            {
                Name = "Born of the Irydnu",
                Description = "The blood of the Sage-kings of Irydnu flows in your veins. Dark-skinned lords of distant lands, the Irydnu are renowned for their intellects and mastery of the magical arts.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Human" },
                Granted = new System.Collections.Generic.Dictionary <string, int >
                {
                    { "Intelligence", 5 },
                    { "MaxIntelligence", 5 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Mana Recovery Rate: + 10%"
                }
            }
        },
        {
            "Born of the Taripontor" , new Rune()
            {
                Name = "Born of the Taripontor",
                Description = "The blood of the Taripontor flows in your veins. The sailors and master-smiths of Tariponto have ever been renowned for their guile and skill, and you share their agility.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Human" },
                Granted = new System.Collections.Generic.Dictionary <string, int >
                {
                    { "Dexterity", 5 },
                    { "MaxDexterity", 5 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Stamina Recovery Rate: + 10%"
                }
            }
        },
        {
            "Bowyer Born" , new Rune()
            {
                Name = "Bowyer Born",
                Description = "Life may be filled with troubles, but you've learned that a good crossbow can keep trouble at bay. A natural marksman, you're at your best when using a good crossbow.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter", "Rogue" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Crossbow", 5 }
                }
            }
        },
        {
            "Brawler" , new Rune()
            {
                Name = "Brawler",
                Description = "\"You talking to me?\" is your motto. A scrapper from birth, you have been quick to throw punches, and as a result, you're better than most at the art of unarmed fighting and brawling.",
                CreationCost = 4,
                RuneCategory = "Background",
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Unarmed Combat", 10 }
                }
            }
        },
        {
            "Brilliant Mind" , new Rune()
            {
                Name = "Brilliant Mind",
                Description = "Adept at the utilization of reason, you possess far more intellect than any of the slack-witted cretins around you. Remind them of this often, but use small words so they'll understand.",
                CreationCost = 12,
                RuneCategory = "Intelligence",
                RequiredIntelligence = 50,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Intelligence", 10 },
                    { "MaxIntelligence", 10 },
                }
            }
        },
        {
            "Bruiser" , new Rune()
            {
                Name = "Bruiser",
                Description = "Perhaps you were a blacksmith in a previous life. Swinging a hammer comes naturally to you, and you learned long ago there is little in life that isn't fixed by a short, sharp shock.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Hammer", 5 }
                }
            }
        },
        {
            "Changeling" , new Rune()
            {
                Name = "Changeling",
                Description = "The mark of the Fey Folk is upon you: enchantment flows in your very blood, giving you some resistance to harmful spells.",
                CreationCost = 4,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Magic Resistance: + 10"
                }
            }
        },
        {
            "Clever" , new Rune()
            {
                Name = "Clever",
                Description = "Clever and intuitive, you're a quick learner, able to deduce things rapidly with frequent success. Study and practice have always come easily, letting you master new skills quickly.",
                CreationCost = 6,
                RuneCategory = "Intelligence",
                RequiredIntelligence = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "MaxIntelligence", 5 },
                    { "Intelligence", 5 }
                }
            }
        },
        {
            "Dark Whispers" , new Rune()
            {
                Name = "Dark Whispers",
                Description = "You first heard the voices in your dreams, murmuring arcane verses. Some think they drove you mad, but you revel in the mystic secrets they imparted to you.",
                CreationCost = 8,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Mage" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Sorcery", 5 },
                    { "Warding", 5 }
                }
            }
        },
        {
            "Divine Touch" , new Rune()
            {
                Name = "Divine Touch",
                Description = "As a child you were touched by a powerful divine being. Your faith has shone like a beacon ever since, and the Healer's ways come naturally to you.",
                CreationCost = 8,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Healer" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Benediction", 5 },
                    { "Restoration", 5 }
                }
            }
        },
        {
            "Eyes of the Eagle" , new Rune()
            {
                Name = "Eyes of the Eagle",
                Description = "Because you have such keen eyes you were trained by a master archer. Your skill and accuracy with a bow attest to his skills.",
                CreationCost = 4,
                RuneCategory = "Background",
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter", "Rogue" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Bow", 5 }
                }
            }
        },
        {
            "Faith of Ages" , new Rune()
            {
                Name = "Faith of Ages",
                Description = "You're clearly in touch with the supernatural powers and beings who inhabit the higher worlds. Thus, your capacity for magic is greater than normal.",
                CreationCost = 12,
                RuneCategory = "Spirit",
                RequiredSpirit = 50,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Spirit", 10 },
                    { "MaxSpirit", 10 },
                }
            }
        },
        {
            "Fleet of Foot" , new Rune()
            {
                Name = "Fleet of Foot",
                Description = "You're quick on your feet, and have a physical gift that makes you a gifted sprinter, able to match a hare in a footrace.",
                CreationCost = 10,
                RequiredDexterity = 50,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Movement Rate: + 5%"
                }
            }
        },
        {
            "Giant's Blood" , new Rune()
            {
                Name = "Giant's Blood",
                Description = "Though you don't have the height to show for it, you have the blood of giants in your veins, making you stronger than most, though your will is not as strong as it could be.",
                CreationCost = 14,
                RequiredConstitution = 40,
                RequiredStrength = 50,
                RequiredRaces = new System.Collections.Generic.List<string>(){"Aelfborn","Human", "Shade"},
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Strength", 10 },
                    { "MaxStrength", 15 },
                    { "Dexterity", -5 },
                    { "MaxDexterity", -10 },
                    { "Constitution", 5 },
                    { "MaxConstitution", 10 },
                    { "Intelligence", -5 },
                    { "MaxIntelligence", -10 }
                }
            }
        },
        {
            "Healthy as an Ox" , new Rune()
            {
                Name = "Healthy as an Ox",
                Description = "They've always said you're healthy as an ox, though you'd say that you're even healthier. You certainly feel like you could eat a whole ox!",
                CreationCost = 12,
                RuneCategory = "Constitution",
                RequiredConstitution = 50,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Constitution", 10 },
                    { "MaxConstitution", 10 }
                }
            }
        },
        {
            "Hearty" , new Rune()
            {
                Name = "Hearty",
                Description = "You're tough and resilient, and able to shrug off or ignore injury that might keep lesser folk in their sickbeds.",
                CreationCost = 6,
                RuneCategory = "Constitution",
                RequiredConstitution = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Constitution", 5 },
                    { "MaxConstitution", 10 }
                }
            }
        },
        {
            "Hero's Strength" , new Rune()
            {
                Name = "Hero's Strength",
                Description = "In you the heroes of ancient song have taken shape again: you're a veritable mountain of muscle, a paragon of might.",
                CreationCost = 12,
                RuneCategory = "Strength",
                RequiredStrength = 50,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Strength", 10 },
                    { "MaxStrength", 10 }
                }
            }
        },
        {
            "Hunter" , new Rune()
            {
                Name = "Hunter",
                Description = "Since the birth of the world Kenaryn the Hunter has chased beasts through the wild. You've always followed in the Hunter God's footsteps, taking the spear as your favored weapon.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Spear", 5 }
                }
            }
        },
        {
            "Increased Constitution" , new Rune()
            {
                Name = "Increased Constitution",
                Description = "You're tough, and have the potential to be tougher than leather. It will take a lot of practice and effort to get there, though.",
                CreationCost = 2,
                RuneCategory = "Increase Maximum Constitution",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Constitution", 1 },
                    { "MaxConstitution", 3 }
                }
            }
        },
        {
            "Increased Dexterity" , new Rune()
            {
                Name = "Increased Dexterity",
                Description = "Your potential for quick movement and great dexterity is notable, and with practice, you will move with the speed of a serpent.",
                CreationCost = 2,
                RuneCategory = "Increase Maximum Dexterity",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dexterity", 1 },
                    { "MaxDexterity", 3 }
                }
            }
        },
        {
            "Increased Intelligence" , new Rune()
            {
                Name = "Increased Intelligence",
                Description = "Your mind is like a razor, but it can be even sharper. You have magnificent intellectual potential, if you study and practice to achieve it.",
                CreationCost = 2,
                RuneCategory = "Increase Maximum Intelligence",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Intelligence", 1 },
                    { "MaxIntelligence", 3 }
                }
            }
        },
        {
            "Increased Spirit" , new Rune()
            {
                Name = "Increased Spirit",
                Description = "Your will is greater than most around you. If you work hard at focusing at your inner strength you can achieve the highest peak of spirituality.",
                CreationCost = 2,
                RuneCategory = "Increase Maximum Spirit",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Spirit", 1 },
                    { "MaxSpirit", 3 }
                }
            }
        },
        {
            "Increased Strength" , new Rune()
            {
                Name = "Increased Strength",
                Description = "You have greater potential for mighty strength than others of your people. You must work hard and practice to achieve your glory, however.",
                CreationCost = 2,
                RuneCategory = "Increase Maximum Strength",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Strength", 1 },
                    { "MaxStrength", 3 }
                }
            }
        },
        {
            "Iron Will" , new Rune()
            {
                Name = "Iron Will",
                Description = "Your mind is strong, and you have some small ability to resist injury to your psyche.",
                CreationCost = 4,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Mental Resistance: + 10"
                }
            }
        },
        {
            "Juggernaut" , new Rune()
            {
                Name = "Juggernaut",
                Description = "You've never been fleet of foot, but when the thrill of battle takes hold you become unstoppable, shrugging off blows and ignoring pain.",
                CreationCost = 8,
                RequiredRaces = new System.Collections.Generic.List <string>() { "Dwarf", "Half-Giant", "Minotaur" },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Crushing Resistance: + 5",
                    "Piercing Resistance: + 5",
                    "Slashing Resistance: + 5",
                    "Movement Rate: -10%"
                }
            }
        },
        {
            "Knife-Fighter" , new Rune()
            {
                Name = "Knife-Fighter",
                Description = "\"Where'd you get that?\" you often hear when you drop into a knife-fighter stance and a razor-edged dagger slides from your sleeve. You're adept at using short blades, fast and sharp.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dagger", 5 }
                }
            }
        },
        {
            "Knight's Squire" , new Rune()
            {
                Name = "Knight's Squire",
                Description = "You spent a term serving an errant knight, lugging his armor and weapons around, jumping at every order. You learned a lot about armor, how to don it and wear it in battle.",
                CreationCost = 4,
                RuneCategory = "Mentor",
                RequiredClasses = new System.Collections.Generic.List <string>() { "Fighter", "Rogue" },
                 Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Wear Armor, Medium", 5 }
                }
            }
        },
        {
            "Lightning Reflexes" , new Rune()
            {
                Name = "Lightning Reflexes",
                Description = "You're blessed with better hand-eye coordination than most, keen of eye and quick of hand. Maybe quicksilver runs in your veins.",
                CreationCost = 12,
                RuneCategory = "Dexterity",
                RequiredDexterity = 50,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dexterity", 10 },
                    { "MaxDexterity", 10 }
                }
            }
        },
        {
            "Lucky" , new Rune()
            {
                Name = "Lucky",
                Description = "If some Grobold archers fire four arrows at you and four friends, you'll be the one who doesn't get hit. \"Just lucky,\" you'll think as you run over to kill the little creeps. You're right.",
                CreationCost = 8,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Defense Bonus: + 5%"
                }
            }
        },
        {
            "Mercenary" , new Rune()
            {
                Name = "Mercenary",
                Description = "No stranger to the battlefield, you spent some time roaming with a band of freebooters. They trained you well in the use of polearms, and you favor them to this day.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "PoleArm", 5 }
                }
            }
        },
        {
            "Mighty" , new Rune()
            {
                Name = "Mighty",
                Description = "Maybe you're not there yet, but in your sinews and muscles lies an untapped strength, Herculean in potential.",
                CreationCost = 6,
                RuneCategory = "Strength",
                RequiredStrength = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Strength", 5 },
                    { "MaxStrength", 5 }
                }
            }
        },
        {
            "Military Training" , new Rune()
            {
                Name = "Military Training",
                Description = "You spent a long term conscripted into the local militia, and have basic training with light armor as a result.",
                CreationCost = 4,
                RuneCategory = "Mentor",
                RequiredClasses = new System.Collections.Generic.List <string>() { "Mage" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Wear Armor,Light", 5 }
                }
            }
        },
        {
            "Precise" , new Rune()
            {
                Name = "Precise",
                Description = "Everyone, it is said, has a talent: yours is for slaying. Truly fell-handed, you have a knack for putting point or edge exactly where you wish.",
                CreationCost = 8,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Attack Bonus: + 5%"
                }
            }
        },
        {
            "Priest's Acolyte" , new Rune()
            {
                Name = "Priest's Acolyte",
                Description = "A youth spent as the servant of a priest left you with greater spirit and more capacity to use supernatural Mana, but a little less nimble than you might have been.",
                CreationCost = 8,
                RuneCategory = "Apprentice",
                RequiredSpirit = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Strength", -5 },
                    { "MaxStrength", -5 },
                    { "Intelligence", -5 },
                    { "MaxIntelligence", -5 },
                    { "Spirit", 10 },
                    { "MaxSpirit", 10 }
                }
            }
        },
        {
            "Proficient with Axes" , new Rune()
            {
                Name = "Proficient with Axes",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Axe", 1 }
                }
            }
        },
        {
            "Proficient with Bows" , new Rune()
            {
                Name = "Proficient with Bows",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter", "Rogue" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Bow", 1 }
                }
            }
        },
        {
            "Proficient with Crossbows" , new Rune()
            {
                Name = "Proficient with Crossbows",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter", "Rogue" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Crossbow", 1 }
                }
            }
        },
        {
            "Proficient with Daggers" , new Rune()
            {
                Name = "Proficient with Daggers",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Healer" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dagger", 1 }
                }
            }
        },
        {
            "Proficient with Hammers" , new Rune()
            {
                Name = "Proficient with Hammers",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Mage", "Rogue" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Hammer", 1 }
                }
            }
        },
        {
            "Proficient with Pole Arms" , new Rune()
            {
                Name = "Proficient with Pole Arms",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "PoleArm", 1 }
                }
            }
        },
        {
            "Proficient with Spears" , new Rune()
            {
                Name = "Proficient with Spears",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Spear", 1 }
                }
            }
        },
        {
            "Proficient with Staves" , new Rune()
            {
                Name = "Proficient with Staves",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Staff", 1 }
                }
            }
        },
        {
            "Proficient with Swords" , new Rune()
            {
                Name = "Proficient with Swords",
                Description = "They said your devotion to this weapon was foolish, but you were adamant. After long and painful training, now you can wield what others of your class and rank cannot.",
                CreationCost = 10,
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Healer", "Mage" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Sword", 1 }
                }
            }
        },
        {
            "Raised by Barbarians" , new Rune()
            {
                Name = "Raised by Barbarians",
                Description = "You spent your childhood in among a band of rugged Invorri barbarians. They taught you many things, but their love of axes stayed with you longest.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Dwarf", "Elf", "Irekei", "Minotaur" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Axe", 5 }
                }
            }
        },
        {
            "Raised by Centaurs" , new Rune()
            {
                Name = "Raised by Centaurs",
                Description = "The mighty horselords of the plains fostered you in your early years, teaching you Law, Honor, and the way of the spear.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Aracoix", "Centaur", "Elf", "Minotaur" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Spear", 5 }
                }
            }
        },
        {
            "Raised by Dwarves" , new Rune()
            {
                Name = "Raised by Dwarves",
                Description = "Some might dismiss it as fairy-tale, but you spent your youth under the earth, raised by hardy Dwarves. Years of work in mine and forge left you with a knack for hammers.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Dwarf", "Elf" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Hammer", 5 }
                }
            }
        },
        {
            "Raised by Elves" , new Rune()
            {
                Name = "Raised by Elves",
                Description = "Through some twist of fate you were raised in an Elven city. Living among them taught you their cruel ways, their wit, and their mastery of swords.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Centaur", "Dwarf", "Elf", "Irekei" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Sword", 5 }
                }
            }
        },
        {
            "Raised by Thieves' Guild" , new Rune()
            {
                Name = "Raised by Thieves' Guild",
                Description = "Deception, theft, and larceny were the curriculum in the secret halls of the Thieves' Guild. You quickly learned that a good dagger is the only thing you can truly trust.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Dwarf" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dagger", 5 }
                }
            }
        },
        {
            "Raised in the Woods" , new Rune()
            {
                Name = "Raised in the Woods",
                Description = "Whether Elves or Gwendannen, woodfolk have always hunted with bows. The time you spent in the forests has made archery second nature to you.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter", "Rogue" },
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Dwarf", "Irekei" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Bow", 5 }
                }
            }
        },
        {
            "Scion of the Dar Khelegur" , new Rune()
            {
                Name = "Scion of the Dar Khelegur",
                Description = "Of the three Elven bloodlines, the blue-skinned High Ice Lords of the Dar Khelegur were the cruelest, and the most beloved of Saedron, goddess of magic. You are of that noble bloodline.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Elf" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Intelligence", 5 },
                    { "MaxIntelligence", 10 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Mana Recovery Rate: + 10%"
                }
            }
        },
        {
            "Scion of the Gwaridorn" , new Rune()
            {
                Name = "Scion of the Gwaridorn",
                Description = "Of the three kindreds of the Firstborn, the green-skinned Sea Lords of the Gwaridorn were the strongest, masters of war and battle. You are of that storied bloodline, hardy in combat.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Elf" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Constitution", 5 },
                    { "MaxConstitution", 10 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Health Recovery Rate: + 10%"
                }
            }
        },
        {
            "Scion of the Twathedilion" , new Rune()
            {
                Name = "Scion of the Twathedilion",
                Description = "Of the three nations of the Elves, the gold-skinned Twathedelion were the fairest, agile dwellers in the deep forest and masters of the bow. You are of that renowned bloodline.",
                CreationCost = 10,
                RuneCategory = "Subrace",
                RequiredRaces = new System.Collections.Generic.List<string>(){ "Elf" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dexterity", 5 },
                    { "MaxDexterity", 10 }
                },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Stamina Recovery Rate: + 10%"
                }
            }
        },
        {
            "Sellsword" , new Rune()
            {
                Name = "Sellsword",
                Description = "You've swung your sword for any who'd pay you. Maybe you believed in what you did, or it was just for love of gold. Now, you're better with a blade for it, and that's what matters.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Sword", 5 }
                }
            }
        },
        {
            "Sharpshooter" , new Rune()
            {
                Name = "Sharpshooter",
                Description = "You've always had an affinity for crossbows, taking to them as easily as any Dwarf. Keen eyes, steady hands, and shallow breath ensure you rarely miss.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Crossbow", 5 }
                }
            }
        },
        {
            "Shopkeeper's Apprentice" , new Rune()
            {
                Name = "Shopkeeper's Apprentice",
                Description = "Youth spent working in a tradesman's shop made you skilled in sweeping, stocking shelves, and dusting - fairly worthless skills, though you can haggle excellently.",
                CreationCost = 10,
                RuneCategory = "Mentor",
                RequiredIntelligence = 50,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Bargaining", 1 }
                }
            }
        },
        {
            "Snake Handler" , new Rune()
            {
                Name = "Snake Handler",
                Description = "You have less fear of the adder's bite or the scorpion's sting than most: some virtue in your blood is proof against poison.",
                CreationCost = 4,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Poison Resistance: + 10"
                }
            }
        },
        {
            "Sold to the Pits" , new Rune()
            {
                Name = "Sold to the Pits",
                Description = "The Horwathi slavers used to throw you in a pit with wild dogs to fight for meat. Now that you're free, you've found you can still kill with your bare hands if need be.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Unarmed Combat", 10 }
                }
            }
        },
        {
            "Soldier Born" , new Rune()
            {
                Name = "Soldier Born",
                Description = "From the time you could carry one, you've shown an uncanny aptitude for polearms. Your knack with halberd and pike will doubtless serve you well in this age of war.",
                CreationCost = 4,
                RuneCategory = "Childhood",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "PoleArm", 5 }
                }
            }
        },
        {
            "Stormborn" , new Rune()
            {
                Name = "Stormborn",
                Description = "A mighty storm raged during your birth, and you first opened your eyes to the flash of lightning. Ever since, skyfire has been loath to bite you.",
                CreationCost = 4,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Lightning Resistance: + 10"
                }
            }
        },
        {
            "Taint of Chaos" , new Rune()
            {
                Name = "Taint of Chaos",
                Description = "Born of demonic blood, your very flesh is imbued with the taint of Chaos: your body, mind and spirit are continually changing, allowing you to quickly recover from wounds and exertions.",
                CreationCost = 10,
                RequiredRaces = new System.Collections.Generic.List <string>() { "Nephilim" },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Health Recovery Rate: + 20%",
                    "Mana Recovery Rate: + 20%",
                    "Stamina Recovery Rate: + 20%"
                }
            }
        },
        {
            "Taint of Madness" , new Rune()
            {
                Name = "Taint of Madness",
                Description = "Somewhere in the chaotic web of thoughts constantly burning in your brain, is a link to the divine, allowing you to draw more Mana to fuel your crazed spells and powers.",
                CreationCost = 10,
                RequiredSpirit = 50,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Max Mana: + 100",
                    "Mana Recovery Rate: + 20%"
                }
            }
        },
        {
            "Taught by Blademaster" , new Rune()
            {
                Name = "Taught by Blademaster",
                Description = "You hated the ancient Blademaster at the time, and fled his training after the first lesson. You did learn that lesson well, however: a sword is as vital to defense as it is to attack.",
                CreationCost = 4,
                RuneCategory = "Mentor",
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Parry", 5 }
                }
            }
        },
        {
            "Taught by Master Thief" , new Rune()
            {
                Name = "Taught by Master Thief",
                Description = "The old cutpurse taught you to quicken your hands and sharpen your reflexes. His training certainly made you nimbler, but you still bear the scars of his harshest lessons.",
                CreationCost = 8,
                RuneCategory = "Apprentice",
                RequiredDexterity = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Strength", -5 },
                    { "MaxStrength", -5 },
                    { "Dexterity", 10 },
                    { "MaxDexterity", 10 },
                    { "Constitution", -5 },
                    { "MaxConstitution", -5 }
                }
            }
        },
        {
            "Tireless" , new Rune()
            {
                Name = "Tireless",
                Description = "With lungs like a bellows, you rarely get tired, and are able to run and exert yourself far longer than average folk can.",
                CreationCost = 10,
                RequiredConstitution = 50,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Stamina Recovery Rate: + 20%",
                    "Max Stamina: + 30"
                }
            }
        },
        {
            "Tough as Nails" , new Rune()
            {
                Name = "Tough as Nails",
                Description = "Not only are you tough as nails, you could probably eat a bucket of them for breakfast. You're able to withstand more injury than others.",
                CreationCost = 10,
                RequiredConstitution = 50,
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Max Health: + 200",
                    "Health Recovery Rate: + 20%"
                }
            }
        },
        {
            "Tough Hide" , new Rune()
            {
                Name = "Tough Hide",
                Description = "With skin like tanned leather, you're fairly resistant to injury.",
                CreationCost = 12,
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Dwarf" },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                "Crushing Resistance: + 5",
                "Piercing Resistance: + 5",
                "Slashing Resistance: + 5",
                }
            }
        },
        {
            "Trained by Master-of-Arms" , new Rune()
            {
                Name = "Trained by Master-of-Arms",
                Description = "\"There's more to any victory than striking true,\" the Warrior taught you long ago. \"Even the best swing is useless if met with a shield.\" You took his lesson to heart.",
                CreationCost = 4,
                RuneCategory = "Mentor",
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Fighter", "Healer" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Block", 5 }
                }
            }
        },
        {
            "Traveling Performer" , new Rune()
            {
                Name = "Traveling Performer",
                Description = "You spent your youth traveling with a troupe of acrobats. Though you no longer tumble for gold, the movements you learned can help keep you out of harm's way in combat.",
                CreationCost = 4,
                RuneCategory = "Mentor",
                RequiredClasses = new System.Collections.Generic.List<string>(){ "Rogue" },
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dodge", 5 }
                }
            }
        },
        {
            "True Faith" , new Rune()
            {
                Name = "True Faith",
                Description = "Unlike those who use reason or intellect, you rely on intuition, omens, and signs from the spirit world to guide you. Their voices are loud, and clear, and the signs are there for all to see.",
                CreationCost = 6,
                RuneCategory = "Spirit",
                RequiredSpirit = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Spirit", 5 },
                    { "MaxSpirit", 5 }
                }
            }
        },
        {
            "Wanderer" , new Rune()
            {
                Name = "Wanderer",
                Description = "The horizon has always called you, and you've spent most of your life wandering, with a stout stick in your hand. In your hands, a walking stick can be a formidable weapon.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Staff", 5 }
                }
            }
        },
        {
            "Warlord's Page" , new Rune()
            {
                Name = "Warlord's Page",
                Description = "You may never know why you were spared, when that tyrant put your entire village to the sword. Long years of hard service to the Warlord toughened you, but now you've escaped!",
                CreationCost = 8,
                RuneCategory = "Apprentice",
                RequiredConstitution = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Dexterity", -5 },
                    { "MaxDexterity", -5 },
                    { "Constitution", 10 },
                    { "MaxConstitution", 10 },
                    { "Spirit", -5 },
                    { "MaxSpirit", -5 }
                }
            }
        },
        {
            "Witch Sight" , new Rune()
            {
                Name = "Witch Sight",
                Description = "Since childhood you have seen things nobody else can see. Though masterful stealth or powerful magic can still evade your gaze, your keen eyes see much that goes unseen.",
                CreationCost = 6,
                ProhibitedRaces = new System.Collections.Generic.List<string>(){ "Shade" },
                AppliesEffects = new System.Collections.Generic.List < string >
                {
                    "Can See Invisible Monsters and players"
                }
            }
        },
        {
            "Wizard's Apprentice" , new Rune()
            {
                Name = "Wizard's Apprentice",
                Description = "The Magi of the Conclave came for you in childhood, and you spent thirteen years in strict tutelage. Your intellect has been carefully honed, and you are ready to test it.",
                CreationCost = 8,
                RuneCategory = "Apprentice",
                RequiredIntelligence = 40,
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Constitution", -5 },
                    { "MaxConstitution", -5 },
                    { "Intelligence", 10 },
                    { "MaxIntelligence", 10 },
                    { "Spirit", -5 },
                    { "MaxSpirit", -5 }
                }
            }
        },
        {
            "Woodsman" , new Rune()
            {
                Name = "Woodsman",
                Description = "Born in the timberlands, you've been chopping wood for as long as you could walk. The forests are perilous, but luckily an axe is as good for felling foes as it is felling trees.",
                CreationCost = 4,
                RuneCategory = "Background",
                Granted = new System.Collections.Generic.Dictionary < string, int >
                {
                    { "Axe", 5 }
                }
            }
        }
    };

    /// <summary>
    /// Children are created first and the panel is sized afterwards, because the height is derived
    /// from the child count. Resizing before the loop would size the panel for only the children it
    /// already had. Nothing here clears earlier children. Any objects already under this transform
    /// stay in place, come before the new buttons in sibling order, and are counted in the height.
    /// Because the table is public and static, any script that replaces it or edits its entries
    /// before this runs changes which buttons appear.
    /// </summary>
    void Start() {
        // The entries are visited in whatever order Dictionary enumeration yields. The type does
        // not guarantee insertion order, so the on-screen order of buttons is not a documented
        // property of the table. The dictionary must not gain or lose entries while this loop
        // runs, because changing a Dictionary during enumeration makes the next step of the loop
        // throw InvalidOperationException. An empty table skips the loop entirely and leaves only
        // the resize step.
        foreach(var e in Runes)
        {
            // Clones the whole prefab hierarchy as a new root-level scene object; the next line
            // attaches it under this panel. If traitButton is unassigned, Instantiate throws,
            // which ends Start before the resize step.
            var newTraitButton = Instantiate(traitButton);
            // Assigning parent through the property keeps the clone's world position, rotation and
            // scale, and rewrites its local values to match. The button's local scale and position
            // can therefore differ from the prefab's, depending on this panel's own transform. The
            // reparented clone becomes the last sibling, so buttons are stacked in the order the
            // loop visits the entries.
            newTraitButton.transform.parent = transform;
            // Replaces the "(Clone)" suffix Unity adds with the dictionary key, so each button can
            // be identified by trait name in the hierarchy. The key is used here, not Rune.Name.
            // Editing only one of the two in a table entry would leave the object name and the
            // stored Name different.
            newTraitButton.name = e.Key;
            // Hands this entry's Rune to the button's CreationTraitButton. GetComponent looks only
            // on the clone's root object and returns null when the component is absent. In that
            // case this assignment throws a NullReferenceException, the rest of the entries are
            // never created, and the panel is not resized.
            newTraitButton.GetComponent<CreationTraitButton>().runeData = e.Value;
            // This call comes after runeData is set, so whatever updateData reads from the button
            // already holds this entry's Rune. Swapping the two lines would run it before this
            // entry's record was stored. The component is looked up a second time here rather than
            // reused from the line above.
            newTraitButton.GetComponent<CreationTraitButton>().updateData();
        }

        // Fetches the panel's own RectTransform, so this component must sit on a UI object. On a
        // plain Transform, GetComponent returns null and the next line throws after all buttons
        // have already been created.
        var trans = GetComponent<RectTransform>();
        // Keeps the current width and sets the height to 55 units per direct child; for example,
        // 12 children give 12 × 55 = 660. childCount counts only immediate children, including any
        // present before Start, so objects nested inside each button add no height. sizeDelta is
        // measured relative to the anchors. With both vertical anchors at the same point it is the
        // literal height, but with stretched vertical anchors it is added to the height the parent
        // already provides. The 55 is fixed here and not read from the prefab, so buttons taller
        // than 55 units would not fit within the computed height.
        trans.sizeDelta = new Vector2(trans.sizeDelta.x, transform.childCount * 55);
    }
}
