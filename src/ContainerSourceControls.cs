using System.Globalization;
using GenIA.Helpers;
using GenIA.Localization;

namespace GenIA;

/// <summary>
/// Base of the source containers (variables, pencils, fonts, images, audios, avatars, objects,
/// flowcharts). It gives each container its texts and tooltips from the resources, keyed by the
/// container's type name (e.g. "ContainerSrcVariables_BtnAddSrcVariable"), and gives them again
/// whenever the language has changed.
/// </summary>
public class ContainerSourceControls : UserControl
{
    protected System.ComponentModel.IContainer components;

    private static readonly List<ContainerSourceControls> _containers = [];

    /// <summary>
    /// The language the texts were last given in; null until the first localization.
    /// </summary>
    private CultureInfo _localizedCulture;

    public ContainerSourceControls()
    {
        _containers.Add(this);
    }

    /// <summary>
    /// Texts come once the handle exists, when the language has already been chosen.
    /// </summary>
    protected override void OnCreateControl()
    {
        base.OnCreateControl();

        Localize();
    }

    /// <summary>
    /// Gives the container and its children their texts and tooltips in the current language. The
    /// keys that the container's own code places (a hidden label, a tool strip) are all found
    /// under the type's name.
    /// </summary>
    public virtual void Localize()
    {
        _localizedCulture = LabelStrings.Culture ?? CultureInfo.CurrentUICulture;
        LocalizationHelper.Localize(GetType().Name, this);
    }

    /// <summary>
    /// Localizes again every container whose texts are in another language than the current one;
    /// cheap when nothing changed, so it may be called on every language switch.
    /// </summary>
    public static void LocalizeAll()
    {
        var culture = LabelStrings.Culture ?? CultureInfo.CurrentUICulture;
        foreach (var container in _containers.ToList())
        {
            if (container.IsDisposed)
            {
                _containers.Remove(container);
                continue;
            }

            if (container._localizedCulture != null && !Equals(container._localizedCulture, culture))
                container.Localize();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _containers.Remove(this);
            components?.Dispose();
        }

        base.Dispose(disposing);
    }
}
