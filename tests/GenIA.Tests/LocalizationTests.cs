/*
 * Checks that the stored language setting reads back as a culture code and that tooltips follow
 * the language set when they are created.
 */
using GenIA.Helpers;

namespace GenIA.Tests;

/// <summary>
/// Tests that change SettingsHelper share this collection, so xUnit runs them one after another.
/// </summary>
[Collection("Settings")]
public class LocalizationTests
{
    [Theory]
    [InlineData("1", "pt-BR")]
    [InlineData("2", "en-US")]
    [InlineData("en-US", "en-US")]
    public void StoredLanguageNumberMapsToItsCode(string stored, string expected)
    {
        // A stored number reads back as its code: 1 is pt-BR and 2 is en-US. A stored code comes
        // back unchanged.
        SettingsHelper.General_Language = stored;

        Assert.Equal(expected, SettingsHelper.General_Language);
    }

    [Fact]
    public void TooltipFollowsTheCurrentLanguage()
    {
        // Controls belong to the UI thread, whose synchronization context the program awaits on.
        Ui.Run(() =>
        {
            var button = new Button { Name = "StpBtnNewProject" };
            var form = new Form();
            form.Controls.Add(button);

            LocalizationHelper.SetCurrentLanguage("en-US");
            TooltipHelper.CreateTooltip("FrmMain", form);
            Assert.Equal("Create a new Project.", TooltipHelper.GetControlToolTip(button).GetToolTip(button));

            // The tooltip is rebuilt after the switch. SetCurrentLanguage also writes the setting,
            // as the last assertion shows.
            LocalizationHelper.SetCurrentLanguage("pt-BR");
            TooltipHelper.CreateTooltip("FrmMain", form);
            Assert.Equal("Cria um novo Projeto.", TooltipHelper.GetControlToolTip(button).GetToolTip(button));
            Assert.Equal("pt-BR", SettingsHelper.General_Language);
        });
    }
}
