namespace GenIA.Helpers {
    using GenIA.Localization;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program speaks two languages: "pt-BR" and "en-US" (the neutral resources are English).
    /// Texts are found by the key form name + "_" + control name; a form's own caption by
    /// form name + "_Text" or "_Title".
    /// </summary>
    public static class LocalizationHelper {
        #region Enums

        public enum StringTypes { Label, Message, Tooltip }

        #endregion Enums

        #region Class Methods

        /// <summary>
        /// Switches the UI culture of this thread, of new threads and of every resource class, and
        /// stores the choice.
        /// </summary>
        public static void SetCurrentLanguage(string languageCode) {
            var culture = CultureInfo.GetCultureInfo(languageCode);

            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            LabelStrings.Culture = culture;
            MessageStrings.Culture = culture;
            TooltipStrings.Culture = culture;

            SettingsHelper.General_Language = languageCode;
        }

        /// <summary>
        /// Null when the resources hold no such key.
        /// </summary>
        public static string GetString(StringTypes stringType, string key) {
            return GetResourceManager(stringType).GetString(key, GetCulture(stringType));
        }

        /// <summary>
        /// The language's own name, e.g. "português (Brasil)" for "pt-BR"; the code itself when it
        /// names no culture.
        /// </summary>
        public static string GetLanguageString(string languageCode) {
            try {
                return CultureInfo.GetCultureInfo(languageCode).NativeName;
            }
            catch (CultureNotFoundException) {
                return languageCode;
            }
        }

        /// <summary>
        /// Gives the control and all its children, tool strip items included, the texts and
        /// tooltips that the resources hold for them. Controls without a text keep theirs.
        /// </summary>
        public static void Localize(string name, Control control) {
            string text = GetString(StringTypes.Label, name + "_Text") ?? GetString(StringTypes.Label, name + "_Title");
            if (text != null) {
                control.Text = text;
            }

            LocalizeChildren(name, control);
            TooltipHelper.CreateTooltip(name, control);
        }

        private static void LocalizeChildren(string name, Control parent) {
            foreach (Control control in parent.Controls) {
                string text = GetString(StringTypes.Label, name + "_" + control.Name);
                if (text != null) {
                    control.Text = text;
                }

                if (control is ToolStrip toolStrip) {
                    LocalizeItems(name, toolStrip.Items);
                }

                LocalizeChildren(name, control);
            }
        }

        private static void LocalizeItems(string name, ToolStripItemCollection items) {
            foreach (ToolStripItem item in items) {
                string text = GetString(StringTypes.Label, name + "_" + item.Name);
                if (text != null) {
                    item.Text = text;
                }

                string toolTip = GetString(StringTypes.Tooltip, name + "_" + item.Name);
                if (toolTip != null) {
                    item.ToolTipText = toolTip;
                }

                if (item is ToolStripDropDownItem dropDownItem) {
                    LocalizeItems(name, dropDownItem.DropDownItems);
                }
            }
        }

        private static ResourceManager GetResourceManager(StringTypes stringType) {
            return stringType switch {
                StringTypes.Message => MessageStrings.ResourceManager,
                StringTypes.Tooltip => TooltipStrings.ResourceManager,
                _ => LabelStrings.ResourceManager
            };
        }

        private static CultureInfo GetCulture(StringTypes stringType) {
            return stringType switch {
                StringTypes.Message => MessageStrings.Culture,
                StringTypes.Tooltip => TooltipStrings.Culture,
                _ => LabelStrings.Culture
            };
        }

        #endregion Class Methods
    }
}
