/*
 * Shows one program item as a row with a checkbox, a localized name label and an optional script
 * button, and reports user actions to its owner through two events keyed by the item name. The
 * two-argument constructor localizes the label, decides by item type whether the script button
 * shows, and seeds the checkbox and row visibility from the FunctionItem. checkItem can later
 * override the checkbox from an INI section. Because setting Checked raises CheckedChanged, that
 * override also reaches OnItemCheckedChanged subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ipe300Common;
using DorreVex;
using Ipe300ProgrammerSystem;
using CynoDex.Properties;

namespace CynoDex
{
    public partial class FunctionItemControl : UserControl
    {
        /// <summary>
        /// Set only by the two-argument constructor; every handler below reads its Name, Type or
        /// ScriptName.
        /// </summary>
        protected ProgramItem _programItem;

        // Events
        public event Action<string, bool> OnItemCheckedChanged;
        /// <summary>
        /// Arguments are the item name, its type and its ScriptName.
        /// </summary>
        public event Action<string, ItemType, string> OnItemScriptButtonClick;
        
        public FunctionItemControl()
        {
            InitializeComponent();
        }

        public FunctionItemControl(ProgramItem programItem, FunctionItem functionItem)
            : this()
        {
            //-------------------------
            _programItem = programItem;

            #region 配合多語系功能
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("Ipe300Common.Properties.Resources", typeof(Ipe300Common.Properties.Resources).Assembly);
            // The resource key is the name with spaces dropped and "/" turned to "_", e.g. "Read /
            // Write Area" becomes "Read_WriteArea". A null or empty lookup falls back to the raw
            // name.
            string keyword = _programItem.Name.Replace(" ", "");
            keyword = keyword.Replace("/", "_");
            labProgramItemName.Text = string.IsNullOrEmpty(resManager.GetString(keyword)) ? _programItem.Name : resManager.GetString(keyword);
            #endregion

            // None and Buffer hide the button, and the four script-capable types get the script
            // icon. Any other ItemType value throws, so a new type must be added here.
            switch (programItem.Type)
            {
                case ItemType.None:
                case ItemType.Buffer:
                    btnScript.Visible = false;
                    break;

                case ItemType.Config:
                case ItemType.BlockGrid:
                case ItemType.Custom:
                case ItemType.SN:
                    btnScript.BackgroundImage = CynoDex.Properties.Resources.ItemIcon_Script;
                    break;

                default:
                    throw new Exception("ItemType not defined !");
            }
            
            // No outside handler can be attached yet while the constructor runs, so this initial
            // state is not reported through OnItemCheckedChanged.
            chbItem.Checked = functionItem.Enable;          //used as the same as bool check
            // ReadOnly items keep their state but the user cannot toggle them.
            chbItem.Enabled = !functionItem.ReadOnly;
            this.Visible = functionItem.Visible;
        }
        //Check Box Events---------------------------------------------------------------------------//
        private void chbItem_CheckedChanged(object sender, EventArgs e)
        {
            // Raised both by user clicks and by code setting Checked, for example from checkItem.
            bool isChecked = ((CheckBox)sender).Checked;

            if (OnItemCheckedChanged != null) OnItemCheckedChanged(_programItem.Name, isChecked);
        }

        //btnScript---------------------------------------------------------------------------//
        private void btnScript_Click(object sender, EventArgs e)
        {
            if (OnItemScriptButtonClick != null) OnItemScriptButtonClick(_programItem.Name, _programItem.Type, _programItem.ScriptName);
        }

        private void chbItem_Enter(object sender, EventArgs e)
        {
            // The label gets a border while the checkbox has focus, and chbItem_Leave removes it.
            labProgramItemName.BorderStyle = BorderStyle.FixedSingle;
        }

        private void chbItem_Leave(object sender, EventArgs e)
        {
            labProgramItemName.BorderStyle = BorderStyle.None;
        }

        public void checkItem(FunctionItem functionItem)
        {
            // When the flag is off, the checkbox is left as the constructor set it.
            if (RunTimeInfo.CONDITION_FLAGS.IsLoadProgDataINI)
            {
                string ItemName;
                bool ItemChecked;
                List<string> ini = IniFileHandler.readIniSection("CheckItem", "C:\\Program Files\\LandaBex\\ProgData.ini");
                try
                {
                    foreach (var item in ini)
                    {
                        // An empty entry ends the whole scan, so any lines after it are ignored.
                        if (item == "")
                            return;
                        // "Name=true" gives the name "Name" and true. A line without '=' or with a
                        // non-boolean value throws and is caught below.
                        string[] m_item = item.Split('=');
                        ItemName = m_item[0];
                        ItemChecked = bool.Parse(m_item[1]);
                        // Matching uses functionItem.Name. If a name appears twice, the last entry
                        // wins.
                        if (functionItem.Name == ItemName)
                            chbItem.Checked = ItemChecked;
                    }
                }
                catch (Exception e)
                {
                    // Entries applied before the failing line stay applied.
                    ErrorManager.write(e);
                    MessageBox.Show("ProgData.ini CheckItem Error", Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }
    }
}
