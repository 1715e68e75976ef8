/*
 * Checks language choice two ways: through the menu's language panel, by clicking its buttons or
 * setting its dropdown and reading the three profile slot labels, and through I2 example
 * components, each added to a new object and judged by LocalizationManager's current language or a
 * translation.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The languages: the menu's language panel as the start builds it, and the I2 example scripts.</summary>
public class LanguageTests : WorldTest
{
    static void Do(params string[] lines) { foreach (string line in lines) PlayerProgram.Execute(line); }

    static string[] SlotLabels()
    {
        // Labels are read from the Text under ProfileButton1, 2 and 3, in slot order.
        return new[] { 1, 2, 3 }.Select(n => PlayerProgram.Find("ProfileButton" + n).GetComponentInChildren<Text>().text).ToArray();
    }

    [Fact]
    public void ThePanelsButtonsAndDropdownRelabelTheEmptySlotsAndANamedSlotKeepsItsName()
    {
        Game.current = new Game();
        Game.current.PlayerData.PlayerArray[1, 0] = "Bob";
        SaveLoad.Save();
        SaveLoad.savedGames = new List<Game>();
        Game.current = null;
        // The named slot is saved and the game cleared before booting, so the label Bob can only
        // come from the save.
        PlayerProgram.Boot();

        Do("click LanguageButton", "click LanguagePanel/French", "click LanguagePanel/CloseButton");
        Assert.Equal(new[] { "Profil 1", "Bob", "Profil 3" }, SlotLabels());

        Do("click LanguageButton");
        Dropdown dropdown = PlayerProgram.Find("LanguagePanel/LanguageDropdown").GetComponent<Dropdown>();
        Assert.Equal("French", dropdown.options[dropdown.value].text);
        // Setting the dropdown's value alone relabels the slots, with no close click after it.
        dropdown.value = dropdown.options.FindIndex(o => o.text == "Spanish");
        Assert.Equal(new[] { "Perfil 1", "Bob", "Perfil 3" }, SlotLabels());

        Do("click LanguagePanel/English");
        Assert.Equal(new[] { "Profile 1", "Bob", "Profile 3" }, SlotLabels());

        PlayerProgram.Find("LanguagePanel/French").GetComponent<SetLanguage>()._Language = "Klingon";
        Do("click LanguagePanel/French", "click LanguagePanel/CloseButton");
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        // An unknown language on the French button leaves English current and the labels as they
        // were.
        Assert.Equal(new[] { "Profile 1", "Bob", "Profile 3" }, SlotLabels());
    }

    [Fact]
    public void TheExampleScriptsToggleSetNotifyFillRegisterAndFixAsTheirCodeSays()
    {
        new GameObject("Toggle").AddComponent<ToggleLanguage>();
        // 3.05 seconds passes the first three-second mark with a small margin; each further 3
        // seconds moves on one language: French, Spanish, then English again.
        StandIn.Run(3.05f);
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        StandIn.Run(3f);
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
        StandIn.Run(3f);
        Assert.Equal("English", LocalizationManager.CurrentLanguage);

        var change = new GameObject("Change").AddComponent<Example_ChangeLanguage>();
        change.SetLanguage_French();
        change.SetLanguage("Klingon");
        Assert.Equal("French", LocalizationManager.CurrentLanguage);

        var label = new GameObject("Label");
        Text text = label.AddComponent<Text>();
        Localize localize = label.AddComponent<Localize>();
        localize.LocalizeEvent.AddListener(label.AddComponent<CallbackNotification>().OnModifyLocalization);
        localize.Term = "Player Color";
        change.SetLanguage_Spanish();
        Assert.Equal("Tu color es Rojo", text.text);

        var parameters = new GameObject("Parameters").AddComponent<GlobalParametersExample>();
        Assert.Equal("Morgan ganó a 5 jugadores", LocalizationManager.GetTranslation("Winner"));
        parameters.enabled = false;
        // Disabled, the parameters component no longer fills in the placeholders.
        Assert.Equal("{WINNER} ganó a {NUM PLAYERS} jugadores", LocalizationManager.GetTranslation("Winner"));

        var bundles = new GameObject("Bundles").AddComponent<RegisterBundlesManager>();
        Assert.Contains(bundles, ResourceManager.pInstance.mBundleManagers);
        bundles.enabled = false;
        Assert.DoesNotContain(bundles, ResourceManager.pInstance.mBundleManagers);

        // The Hebrew letters come back reversed with the number first, Latin text is unchanged,
        // and with false as second argument a trailing space is added.
        Assert.Equal("123 םולש", RTLFixer.Fix("שלום 123"));
        Assert.Equal("Hello world 123", RTLFixer.Fix("Hello world 123"));
        Assert.Equal("Hello  world ", RTLFixer.Fix("Hello  world", false));
    }
}
