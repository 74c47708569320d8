/*
 * Declares contracts for UI parts: a clickable control, a user data converter that reports through
 * events, designer load and save hooks, an initializer and a variable control.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace Ipe300Common
{
    public interface IClickable
    {
        event EventHandler OnControlClick;

        string SubForm { get; }
    }

    public interface IUserDataConverter
    {
        event Action<int> OnConvertProgressChanged;

        event Action<bool> OnConvertEnd;

        event Action<string> OnMessageBoxShowed;
        /// <summary>
        /// Unlike the other events, this one returns a value: the DialogResult of a yes/no prompt.
        /// If several handlers are attached, only the last one's result comes back.
        /// </summary>
        event Func<string, System.Windows.Forms.DialogResult> OnMessageBoxYesNoShowed;

        void convert();
        void cancelConvert();
    }

    public interface INotifyDesignerLoad
    {
        void loadBegin();
        void loadEnd();
    }

    public interface INotifyDesignerSave
    {
        void saveBegin();
        void saveEnd();
    }

    public interface INeedInitialize
    {
        void initialize();
    }

    #region Custom UI Interfaces
    public interface IVariableControl
    {
        string VariableName { get; set; }

        Dictionary<string, int> getMemValueTable();

        event Action<VariableSetting> OnValueChanged;

        int getValue();
        void setValue(VariableSetting value);
    }
    #endregion
}
