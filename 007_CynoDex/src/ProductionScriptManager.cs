/*
 * After the base script build succeeds, this keeps the project's variable setting table and the
 * form controls that implement IVariableControl in step. If the table is empty, it is filled by a
 * recursive walk of every form's control tree that reads each control's current value. If the
 * table already has entries, those stored values are pushed into the controls by name. Each
 * variable control's value-changed event is then wired so that later edits are written back into
 * the table.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Ipe300Common;

namespace CynoDex
{
    public class ProductionScriptManager : ScriptDesignerManager
    {
        public ProductionScriptManager(ProjectManager projectManager)
            : base(projectManager)
        {
            _projectManager = projectManager;
        }

        /// <summary>
        /// Table syncing and event wiring run only when the base build returns true, and that
        /// result is passed through unchanged.
        /// </summary>
        public override bool buildScript()
        {
            bool buildResult = base.buildScript();
            if(buildResult)
            {
                //set value to variable setting table
                if(_projectManager.CurrentProject.ConfigSetting.VariableSettingTable.Count == 0)
                {
                    // An empty table means nothing is stored yet, so a fresh table built from the
                    // controls' current values replaces it.
                    _projectManager.CurrentProject.ConfigSetting.VariableSettingTable = getVariableValue();
                }
                else
                {
                    // Otherwise the stored values win: each entry is applied to its control by
                    // name.
                    foreach(var variableSetting in _projectManager.CurrentProject.ConfigSetting.VariableSettingTable)
                    {
                        setVariable(variableSetting.Key, variableSetting.Value);
                    }                    
                }

                //connect event
                List<string> formNameList = base.getFormNameList();
                // Every variable control on every form, including nested ones, gets subscribed.
                foreach(var formName in formNameList)
                {
                    SdForm form = base.getForm(formName);
                    connectSetValueEvent(form);
                }
            }
            return buildResult;
        }

        public void setVariable(string variableName, int value)
        {
            // The indexer below needs the name to be a key of _variableControlTable, so the
            // assertion checks that first.
            ErrorManager.assert(_variableControlTable.ContainsKey(variableName),
                "Variable name not found when set variable");

            _variableControlTable[variableName].setValue(new VariableSetting(variableName, value));            
        }

        private Dictionary<string, int> getVariableValue()
        {
            Dictionary<string, int> variableInitialValueTable = new Dictionary<string,int>();
            
            List<string> formNameList = base.getFormNameList();
            foreach(var formName in formNameList)
            {
                SdForm form = base.getForm(formName);
                getVariableValue(form, ref variableInitialValueTable);
            }

            return variableInitialValueTable;
        }

        /// <summary>
        /// The walk is depth-first: a control that is itself a variable control is recorded, and
        /// its children are still searched. Dictionary.Add throws if two controls carry the same
        /// variable name.
        /// </summary>
        private void getVariableValue(Control control, ref Dictionary<string, int> variableInitialValueTable)
        {
            if (control is IVariableControl)
            {
                IVariableControl varianetControl = (IVariableControl)control;
                variableInitialValueTable.Add(varianetControl.VariableName, varianetControl.getValue());
            }

            foreach (Control childControl in control.Controls)
                getVariableValue(childControl, ref variableInitialValueTable);
        }

        private void connectSetValueEvent(Control control)
        {
            if (control is IVariableControl)
            {
                IVariableControl varianetControl = (IVariableControl)control;
                varianetControl.OnValueChanged += IVariableControl_OnValueChanged;
            }

            foreach (Control childControl in control.Controls)
                connectSetValueEvent(childControl);
        }

        private void IVariableControl_OnValueChanged(VariableSetting e)
        {
            // Changes raised while config settings are being prepared in the UI are neither logged
            // nor stored.
            if (RunTimeInfo.CONDITION_FLAGS.UI_PREPARING_CONFIGSETTINGS)
                return;
            
            {
                ErrorManager.write(string.Format("Variable = {0}, Value = {1}",
                e.VariableName, e.Value));

                //Set value to variable setting table
                string variableName = e.VariableName;
                int value = e.Value;
                Dictionary<string, int> variableSettingTable = _projectManager.CurrentProject.ConfigSetting.VariableSettingTable;
                // This is an upsert: a change of X to 5 leaves X = 5 in the table whether or not X
                // was already present.
                if (!variableSettingTable.ContainsKey(variableName))
                    variableSettingTable.Add(variableName, value);
                else
                    variableSettingTable[variableName] = value;
            }
        }

        private void setMemValue(object sender, Control control, VariableSetting e)
        {
            // The value goes to every variable control in the tree except the sender, whatever its
            // variable name, and the walk continues into children either way.
            if (control is IVariableControl && (sender != control))
            {
                IVariableControl varianetControl = (IVariableControl)control;
                varianetControl.setValue(e);
            }

            foreach (Control childControl in control.Controls)
                setMemValue(sender, childControl, e);
        }
    }
}
