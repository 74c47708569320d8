using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// Builds the configuration forms of a project from its script (ScriptDesigner.xml, kept in
    /// ConfigSetting.Script). The script is the designer's object tree:
    /// <code>
    /// &lt;DOCUMENT_ELEMENT&gt;
    ///   &lt;Object type="Ipe300Common.SdForm, Ipe300Common" name="Config" children="Controls"&gt;
    ///     &lt;Property name="Text"&gt;Config&lt;/Property&gt;
    ///     &lt;Object type="Ipe300Common.SdCheckBox, Ipe300Common" name="chk1"&gt;...&lt;/Object&gt;
    ///   &lt;/Object&gt;
    /// &lt;/DOCUMENT_ELEMENT&gt;
    /// </code>
    /// A property's text goes through the type converter of the property's type; a property
    /// holding nested Property elements sets those on the object it already holds. Nested
    /// Object elements are added to the collection named by "children".
    /// </summary>
    public class ScriptDesignerManager : IDisposable
    {
        protected ProjectManager _projectManager;
        /// <summary>
        /// Variable controls of all forms, by variable name.
        /// </summary>
        protected Dictionary<string, IVariableControl> _variableControlTable = new Dictionary<string, IVariableControl>();
        private Dictionary<string, SdForm> _formTable = new Dictionary<string, SdForm>();

        public ScriptDesignerManager(ProjectManager projectManager)
        {
            _projectManager = projectManager;
        }

        /// <summary>
        /// Builds every form of the current project's script again. A project without a script
        /// has no forms. Returns false when the script cannot be built.
        /// </summary>
        public virtual bool buildScript()
        {
            Dispose();
            try
            {
                XmlDocument script = _projectManager.CurrentProject.ConfigSetting.Script;
                if (script == null || script.DocumentElement == null)
                    return true;

                foreach (XmlNode node in script.DocumentElement.ChildNodes)
                {
                    if (node.Name != "Object")
                        continue;
                    SdForm form = (SdForm)createObject((XmlElement)node);
                    _formTable.Add(form.Name, form);
                }

                foreach (SdForm form in _formTable.Values)
                {
                    registerControl(form);
                    form.initialize();
                    foreach (Control control in form.Controls)
                    {
                        if (control is INeedInitialize)
                            ((INeedInitialize)control).initialize();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                Dispose();
                return false;
            }
        }

        public List<string> getFormNameList()
        {
            return new List<string>(_formTable.Keys);
        }

        public bool containForm(string formName)
        {
            return _formTable.ContainsKey(formName);
        }

        public SdForm getForm(string formName)
        {
            return _formTable[formName];
        }

        public void Dispose()
        {
            foreach (SdForm form in _formTable.Values)
                form.Dispose();
            _formTable.Clear();
            _variableControlTable.Clear();
        }

        /// <summary>
        /// Collects the variable controls and lets a sub form button open its sub form.
        /// </summary>
        private void registerControl(Control control)
        {
            if (control is IVariableControl)
            {
                IVariableControl variableControl = (IVariableControl)control;
                _variableControlTable[variableControl.VariableName] = variableControl;
            }
            if (control is IClickable)
                ((IClickable)control).OnControlClick += clickable_OnControlClick;

            foreach (Control childControl in control.Controls)
                registerControl(childControl);
        }

        private void clickable_OnControlClick(object sender, EventArgs e)
        {
            string subForm = ((IClickable)sender).SubForm;
            if (!string.IsNullOrEmpty(subForm) && _formTable.ContainsKey(subForm))
                _formTable[subForm].ShowDialog();
        }

        private object createObject(XmlElement element)
        {
            object instance = Activator.CreateInstance(getType(element.GetAttribute("type")));
            if (instance is INotifyDesignerLoad)
                ((INotifyDesignerLoad)instance).loadBegin();

            if (instance is Control && element.HasAttribute("name"))
                ((Control)instance).Name = element.GetAttribute("name");

            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.Name == "Property")
                    setProperty(instance, (XmlElement)node);
            }

            if (element.HasAttribute("children"))
            {
                PropertyDescriptor childrenProperty = TypeDescriptor.GetProperties(instance)[element.GetAttribute("children")];
                IList children = (IList)childrenProperty.GetValue(instance);
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node.Name == "Object")
                        children.Add(createObject((XmlElement)node));
                }
            }

            if (instance is INotifyDesignerLoad)
                ((INotifyDesignerLoad)instance).loadEnd();
            return instance;
        }

        private void setProperty(object instance, XmlElement element)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(instance)[element.GetAttribute("name")];
            if (property == null)
                throw new Exception(string.Format("Property {0} not found on {1}", element.GetAttribute("name"), instance.GetType().Name));

            if (element.SelectSingleNode("Property") != null)
            {
                object value = property.GetValue(instance);
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node.Name == "Property")
                        setProperty(value, (XmlElement)node);
                }
            }
            else
                property.SetValue(instance, property.Converter.ConvertFromInvariantString(element.InnerText));
        }

        /// <summary>
        /// The type is looked up by its assembly-qualified name, then by its full name in the
        /// assemblies already loaded.
        /// </summary>
        private static Type getType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type != null)
                return type;

            string fullName = typeName.Split(',')[0].Trim();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(fullName);
                if (type != null)
                    return type;
            }
            throw new Exception(string.Format("Type {0} not found", typeName));
        }
    }
}
