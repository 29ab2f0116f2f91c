/*
 * Holds a rune's data as public fields, and ToFullString renders it as multi-line text: it always
 * prints name, description and cost, then adds each optional part only when it is set.
 */
using System.Collections.Generic;
using Mirror;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;

/// <summary>
/// Rune data with a readable summary; the Required* fields are printed and checked at creation,
/// the Requires* fields are never read here.
/// </summary>
public class Rune
{
    public string Name;
    public string Description;
    public int CreationCost;
    public string RuneCategory;
    public int RequiredDexterity;
    public int RequiredStrength;
    public int RequiredConstitution;
    public int RequiredIntelligence;
    public int RequiredSpirit;
    public Dictionary<string, int> Granted;
    public List<string> AppliesEffects;
    public int RequiresStrength;
    public int RequiresDexterity;
    public int RequiresConstitution;
    public int RequiresIntelligence;
    public int RequiresSpirit;

    /// <summary>
    /// Each AppendLine ends its line with the platform newline, so the result also ends with one,
    /// and a null Name or Description yields an empty line.
    /// </summary>
    public string ToFullString()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine(Name);
        s.AppendLine(Description);
        s.AppendLine("Creation Cost: " + CreationCost.ToString());
        if (!string.IsNullOrEmpty(RuneCategory))
            s.AppendLine("Rune Category: " + RuneCategory);
        // Zero means no requirement and is skipped; any other value, negative included, is
        // printed.
        if (RequiredDexterity != 0)
            s.AppendLine("Requires Dexterity of: " + RequiredDexterity);
        if (RequiredStrength != 0)
            s.AppendLine("Requires Strength of: " + RequiredStrength);
        if (RequiredConstitution != 0)
            s.AppendLine("Requires Constitution of: " + RequiredConstitution);
        if (RequiredIntelligence != 0)
            s.AppendLine("Requires Intelligence of: " + RequiredIntelligence);
        if (RequiredSpirit != 0)
            s.AppendLine("Requires Spirit of: " + RequiredSpirit);
        // Each entry gets its own line, so RequiredClasses of Fighter and Mage prints two Required
        // Class lines; an empty list prints none.
        if (RequiredClasses != null)
            foreach (var x in RequiredClasses)
                s.AppendLine("Required Class: " + x);
        if (RequiredRaces != null)
            foreach(var x in RequiredRaces)
                s.AppendLine("Required Race: " + x);
        if (ProhibitedClasses != null)
            foreach (var x in ProhibitedClasses)
                s.AppendLine("Prohibited Class: " + x);
        if (ProhibitedRaces != null)
            foreach (var x in ProhibitedRaces)
                s.AppendLine("Prohibited Race: " + x);
        // Joining the dictionary prints each pair as [key, value], so {Strength: 2, Spirit: 1}
        // gives Granted: [Strength, 2] / [Spirit, 1].
        if (Granted != null && Granted.Count > 0)
            s.AppendLine("Granted: " + string.Join(" / ",Granted));
        if (AppliesEffects != null && AppliesEffects.Count > 0)
            s.AppendLine("Applies Effect(s): " + string.Join(" / ", AppliesEffects));
        return s.ToString();
    }

    /// <summary>
    /// These lists start empty on construction, so a new Rune prints no class or race lines until
    /// entries are added.
    /// </summary>
    public List<string> RequiredClasses = new List<string>();
    public List<string> ProhibitedClasses = new List<string>();
    public List<string> RequiredRaces = new List<string>();
    public List<string> ProhibitedRaces = new List<string>();
}
