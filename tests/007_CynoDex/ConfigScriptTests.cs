/*
 * Builds a driver's configuration forms from an XML script held in the project's ConfigSetting,
 * and checks that the built controls and the project's variable table stay in step.
 * projectWithScript gives a ProjectManager a project whose script is the given XML. buildScript on
 * a ProductionScriptManager then reads that project, after which forms can be looked up by name.
 * The first test follows the variable binding in both directions. The second shows that one
 * unknown control type fails the whole build.
 */
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Ipe300Common;
using CynoDex;
using Xunit;

namespace Suite.Tests.CynoDex
{
    /// <summary>
    /// The configuration forms a loaded driver builds from its script, and the variables they
    /// keep in the project.
    /// </summary>
    public class ConfigScriptTests
    {
        /// <summary>
        /// One form named Config with one check box; each type attribute is written as Type,
        /// Assembly, and VariableName ties the box to the Erase entry of the project's variable
        /// table.
        /// </summary>
        private const string Script =
            "<DOCUMENT_ELEMENT>" +
            "<Object type=\"Ipe300Common.SdForm, Ipe300Common\" name=\"Config\" children=\"Controls\">" +
            "<Property name=\"Text\">Config</Property>" +
            "<Object type=\"Ipe300Common.SdCheckBox, Ipe300Common\" name=\"chkErase\">" +
            "<Property name=\"VariableName\">Erase</Property>" +
            "<Property name=\"Checked\">True</Property>" +
            "</Object>" +
            "</Object>" +
            "</DOCUMENT_ELEMENT>";

        private static ProjectManager projectWithScript(string script)
        {
            ProjectSetting project = new ProjectSetting();
            project.ConfigSetting = new ConfigSetting();
            project.ConfigSetting.Script = new XmlDocument();
            project.ConfigSetting.Script.LoadXml(script);
            ProjectManager projectManager = new ProjectManager();
            // GetField returns null if the private field is renamed, and SetValue then throws
            // NullReferenceException, so this name has to match ProjectManager's field.
            typeof(ProjectManager).GetField("_currentProject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(projectManager, project);
            return projectManager;
        }

        [Fact]
        public void ScriptBuildsConfigFormsWhoseVariablesFollowTheProject()
        {
            ProjectManager projectManager = projectWithScript(Script);
            using (ProductionScriptManager scriptManager = new ProductionScriptManager(projectManager))
            {
                Assert.True(scriptManager.buildScript());

                Assert.True(scriptManager.containForm("Config"));
                SdForm form = scriptManager.getForm("Config");
                Assert.Equal("Config", form.Text);
                CheckBox checkBox = (CheckBox)form.Controls["chkErase"];
                // Checked True in the script is already stored as 1 before the box is touched.
                Assert.Equal(1, projectManager.CurrentProject.ConfigSetting.VariableSettingTable["Erase"]);

                checkBox.Checked = false;
                Assert.Equal(0, projectManager.CurrentProject.ConfigSetting.VariableSettingTable["Erase"]);

                // The other direction: writing the variable through the script manager updates the
                // control.
                scriptManager.setVariable("Erase", 1);
                Assert.True(checkBox.Checked);
            }
        }

        [Fact]
        public void ScriptNamingAnUnknownControlTypeDoesNotBuild()
        {
            // Only the type attribute contains SdCheckBox, so the control name chkErase is
            // unchanged and just the type can no longer be resolved.
            ProjectManager projectManager = projectWithScript(Script.Replace("SdCheckBox", "SdNoSuchBox"));
            using (ProductionScriptManager scriptManager = new ProductionScriptManager(projectManager))
            {
                Assert.False(scriptManager.buildScript());
                Assert.False(scriptManager.containForm("Config"));
            }
        }
    }
}
