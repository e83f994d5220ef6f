/*
 * Keeps one ToolTip per control name and fills them from localized strings.
 */
namespace GenIA.Helpers {
    using System.Collections.Generic;
    using System.Windows.Forms;

    class TooltipHelper {
        #region Class Fields

        private static readonly Dictionary<string, ToolTip> _toolTips = new();

        #endregion Class Fields

        #region Class Methods
        /// <summary>
        /// A ToolTip is created and cached the first time a name is asked for, so controls with the
        /// same Name share one instance. The delays are in milliseconds.
        /// </summary>
        public static ToolTip GetControlToolTip(string controlName) {
            if (_toolTips.TryGetValue(controlName, out ToolTip toolTip)) {
                return toolTip;
            }

            ToolTip newToolTip = new() {
                AutoPopDelay = 5000,
                InitialDelay = 500,
                ReshowDelay = 250,
                ShowAlways = true
            };
            _toolTips.Add(controlName, newToolTip);

            return newToolTip;
        }


        public static ToolTip GetControlToolTip(Control control) {
            return GetControlToolTip(control.Name);
        }

        public static void SetToolTip(Control control, string text) {
            GetControlToolTip(control).SetToolTip(control, text);
        }

        /// <summary>
        /// Handles the children before the control itself and looks up the key baseParent_Name. A
        /// control with no localized string gets no tooltip.
        /// </summary>
        public static void CreateTooltip(string baseParent, Control control) {
            if (control.HasChildren) {
                foreach (Control child in control.Controls) {
                    CreateTooltip(baseParent, child);
                }
            }

            string? value = LocalizationHelper.GetString(LocalizationHelper.StringTypes.Tooltip, baseParent + "_" + control.Name);
            if (value != null) {
                GetControlToolTip(control.Name).SetToolTip(control, value.ToString());
            }
        }

        #endregion Class Methods
    }
}
