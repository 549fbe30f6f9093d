/*
 * Drives the PedSelector script end to end through the console host. Each test feeds
 * newline-separated key names, captures all console output, and checks the printed menus, messages
 * and native calls. Run sets up the files that the script and the stub read; peds.rpf lists only
 * addon_male, so that model loads and addon_female fails the archive check.
 */
using System;
using System.IO;
using Xunit;

public class PedSelectorTests
{
    static string Run(string keys, bool withPedList = true)
    {
        string pedList = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Rockstar Games/GTA V/UserMods") + "/ap_m.xml";
        // The list is copied from ap_m.xml in the working directory and overwrites any earlier
        // one. When withPedList is false the file is deleted, so the script hits its read error.
        if (withPedList) File.Copy("ap_m.xml", pedList, true); else File.Delete(pedList);
        File.WriteAllText("peds.rpf", "addon_male");
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(keys));
        Console.SetOut(output);
        GTA.Script.Main(new[] { typeof(PedSelector.PedSelector).Assembly.Location });
        return output.ToString();
    }

    [Fact]
    public void LOpensMainMenu()
    {
        Assert.Equal("Ped Selector - AddonPeds - Version 3.0\n> Addon Peds\n  Info\n", Run("L\nBack\n"));
    }

    [Fact]
    public void AddonPedsListsApM()
    {
        string output = Run("L\nEnter\n", false);
        Assert.StartsWith("Could not read AddonPeds XML list. Try to reinstall the mod!\n", output);
        Assert.EndsWith("Addon Peds\n", output); //!< and the submenu is empty
        Assert.EndsWith("Addon Peds\n> addon_male\n  addon_female\n", Run("L\nEnter\n"));
    }

    [Fact]
    public void ChoosingAPedChangesModel()
    {
        // GTA.Player is how the stub Player object prints when passed as a native argument.
        Assert.Contains("SET_PLAYER_MODEL(GTA.Player, " + new GTA.Model("addon_male").Hash + ")\nSET_PED_DEFAULT_COMPONENT_VARIATION(1)\n", Run("L\nEnter\nEnter\n"));
        string output = Run("L\nEnter\nDown\nEnter\n");
        Assert.Contains("Error: (addon_female) was not found on peds.rpf\n", output);
        Assert.DoesNotContain("SET_", output);
    }

    [Fact]
    public void InfoShowsBigMessage()
    {
        Assert.Contains("Info: AddonPeds v3.0\n", Run("L\nDown\nEnter\n"));
    }
}
