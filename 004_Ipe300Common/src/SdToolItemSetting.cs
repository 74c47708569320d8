/*
 * A static registry that gives each designer control type its toolbox icon and the list of
 * property names an editor may change. The static constructor fills both tables once, before first
 * use. getDisplayIcon returns null for a type with no icon, while getEditablePropertyNameList
 * throws for a type with no property list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ipe300Common
{
    public static class SdToolItemSetting
    {
        /// <summary>
        /// Keys are exact Types, so a subclass of a registered control matches none of these
        /// entries.
        /// </summary>
        private static Dictionary<Type, List<string>> _editablePropertyTable = new Dictionary<Type, List<string>>();
        private static Dictionary<Type, string> _displayNameTable = new Dictionary<Type, string>();
        private static Dictionary<Type, Bitmap> _displayIconTable = new Dictionary<Type, Bitmap>();

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each type can be registered only once
        /// across these initializers.
        /// </summary>
        static SdToolItemSetting()
        {
            SdToolItemSetting.initializeEditablePropertyTable();
            SdToolItemSetting.initializeDisplayIconTable();
        }

        /// <summary>
        /// Ten control types get icons. SdForm and TabPage have property lists but no icon, so
        /// getDisplayIcon returns null for them.
        /// </summary>
        private static void initializeDisplayIconTable()
        {
            SdToolItemSetting._displayIconTable.Add(typeof(SdCheckBox), Properties.Resources.ToolboxIconCheckBox);
            SdToolItemSetting._displayIconTable.Add(typeof(SdComboBox), Properties.Resources.ToolboxIconComboBox);
            SdToolItemSetting._displayIconTable.Add(typeof(SdGroupBox), Properties.Resources.ToolboxIconGroupBox);
            SdToolItemSetting._displayIconTable.Add(typeof(SdLabel), Properties.Resources.ToolboxIconLabel);
            SdToolItemSetting._displayIconTable.Add(typeof(SdPanel), Properties.Resources.ToolboxIconPanel);
            SdToolItemSetting._displayIconTable.Add(typeof(SdRadioButton), Properties.Resources.ToolboxIconRadioButton);
            SdToolItemSetting._displayIconTable.Add(typeof(SdSubFormButton), Properties.Resources.ToolboxIconButton);
            SdToolItemSetting._displayIconTable.Add(typeof(SdTextBox), Properties.Resources.ToolboxIconTextBox);
            SdToolItemSetting._displayIconTable.Add(typeof(SdTabControl), Properties.Resources.ToolBoxIconTabControl);
            SdToolItemSetting._displayIconTable.Add(typeof(SdPictureBox), Properties.Resources.ToolBoxIconPictureBox);
        }

        /// <summary>
        /// A missing type gives null rather than an exception, so callers must handle a control
        /// with no icon.
        /// </summary>
        public static Bitmap getDisplayIcon(Type type)
        {
            if (SdToolItemSetting._displayIconTable.ContainsKey(type))
                return SdToolItemSetting._displayIconTable[type];
            return (Bitmap)null;
        }

        /// <summary>
        /// Twelve types are registered. Names must match the controls' public property names. For
        /// most Sd controls, SdEnabled and SdVisible stand in for the live Enabled and Visible.
        /// </summary>
        private static void initializeEditablePropertyTable()
        {
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdForm), new List<string>()
      {
        "Text",
        "Name",
        "Size",
        "AutoPopup"
      });
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdCheckBox), new List<string>()
      {
        "Checked",
        "Text",
        "Location",
        "Size",
        "Name",
        "ForeColor",
        "Font",
        "TabIndex",
        "VariableName",
        "SdEnabled",
        "SdVisible"
      });
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdComboBox), new List<string>()
      {
        "Location",
        "Size",
        "Name",
        "ForeColor",
        "Font",
        "TabIndex",
        "VariableName",
        "Values",
        "SdEnabled",
        "SdVisible",
        "SdSelectedIndex"
      });
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdGroupBox), new List<string>()
      {
        "Name",
        "Location",
        "Size",
        "Text",
        "ForeColor",
        "Font",
        "SdEnabled",
        "SdVisible"
      });

            SdToolItemSetting._editablePropertyTable.Add(typeof(SdLabel), new List<string>()
      {
        "Text",
        "Name",
        "Location",
        "Size",
        "AutoSize",
        "BorderStyle",
        "Font",
        "ForeColor",
        "SdEnabled",
        "SdVisible"
      });

            SdToolItemSetting._editablePropertyTable.Add(typeof(SdPanel), new List<string>()
      {
        "Name",
        "Location",
        "Size",
        "BorderStyle",
        "SdEnabled",
        "SdVisible"
      });

            SdToolItemSetting._editablePropertyTable.Add(typeof(SdRadioButton), new List<string>()
      {
        "Checked",
        "Text",
        "Location",
        "Size",
        "Name",
        "ForeColor",
        "Font",
        "TabIndex",
        "VariableName",
        "SdEnabled",
        "SdVisible"
      });
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdSubFormButton), new List<string>()
      {
        "Text",
        "Name",
        "Location",
        "Size",
        "SubForm",
        "ForeColor",
        "Font",
        "SdEnabled",
        "SdVisible"
      });
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdTabControl), new List<string>()
      {
        "Name",
        "Location",
        "Size",
        "Text",
        "Font",
        "TabPages",
        "Multiline",
        "SdEnabled",
        "SdVisible"
      });
            // Value, MaxValue and NumeralType edits go through SdTextBox's setters. Setting
            // NumeralType resets Value to "0" and may lower MaxLength.
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdTextBox), new List<string>()
      {
        "BorderStyle",
        "ReadOnly",
        "Location",
        "Size",
        "Name",
        "MaxLength",
        "ForeColor",
        "Font",
        "TabIndex",
        "CharacterCasing",
        "VariableName",
        "Value",
        "MaxValue",
        "NumeralType",
        "SdEnabled",
        "SdVisible"
      });
            // This list uses the real Visible rather than SdVisible and has no SdEnabled entry.
            SdToolItemSetting._editablePropertyTable.Add(typeof(SdPictureBox), new List<string>
      {
        "BorderStyle",
        "Visible",
        "Location",
        "Size",
        "Name",
        "Image",
        "ImageMemory",
        "SizeMode"
      });
            // TabPage is a plain Windows Forms type, listed so its tab caption can be edited.
            SdToolItemSetting._editablePropertyTable.Add(typeof(TabPage), new List<string>()
      {
        "Text"
      });
        }

        /// <summary>
        /// Returns the stored list itself, so any change a caller makes to it persists for later
        /// lookups of the same type. An unregistered type throws.
        /// </summary>
        public static List<string> getEditablePropertyNameList(Type type)
        {
            if (!SdToolItemSetting._editablePropertyTable.ContainsKey(type))
                throw new Exception("Type Editable Property Not Defined !");
            return SdToolItemSetting._editablePropertyTable[type];
        }
    }
}
