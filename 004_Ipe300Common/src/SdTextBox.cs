/*
 * A numeric text box that holds one int in decimal, hex or binary form and links it to a named
 * variable. KeyPress filters typed characters with charAllowed. On Validating, the text goes
 * through the Value setter, which parses it, clamps it and writes it back in upper case. It then
 * raises OnValueChanged with the variable name. setValue pushes an outside value into the text
 * when the variable name matches, and initialize copies the SdEnabled and SdVisible flags onto the
 * real Enabled and Visible properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ipe300Common
{
    [DisplayName("TextBox")]
    public class SdTextBox : TextBox, INeedInitialize, IVariableControl
    {
        /// <summary>
        /// Both cases are listed so hex input needs no case folding; the Value setter and
        /// Validating upper-case the text afterwards.
        /// </summary>
        private readonly string _hexCharList = "1234567890abcdefABCDEF";
        private readonly string _decimalCharList = "1234567890";
        private readonly string _binaryCharList = "01";

        /// <summary>
        /// Digit-count caps per base. With 31 binary digits the largest value is 2147483647, which
        /// is exactly int.MaxValue.
        /// </summary>
        private readonly int _binaryMaxLength = 31;
        private readonly int _decimalMaxLength = 10;
        private readonly int _hexMaxLength = 8;

        private string _variableName = "";
        /// <summary>
        /// The parsed number. It changes only through the Value setter, Validating or a type
        /// switch, not through setValue.
        /// </summary>
        private int _value;
        /// <summary>
        /// Zero turns off the MaxValue clamp in the Value setter.
        /// </summary>
        private int _maxValue = int.MaxValue;
        private NumeralType _numeralType = NumeralType.Decimal;
        /// <summary>
        /// These flags are separate from the real Enabled and Visible and have no effect until
        /// initialize copies them.
        /// </summary>
        private bool _sdEnabled = true;
        private bool _sdVisible = true;

        public string VariableName { get { return this._variableName; } set { this._variableName = value; } }

        public NumeralType NumeralType
        {
            get { return this._numeralType; }
            set
            {
                if (this._numeralType != value)
                {
                    this._numeralType = value;
                    // "0" is legal in every base, so this reset always passes charAllowed and
                    // zeroes _value.
                    this.Value = "0";
                    if (this._numeralType == NumeralType.Binary)
                    {
                        // MaxLength is only ever lowered here, never raised, so switching from
                        // binary back to decimal keeps a limit of 10 until it is set again.
                        if (this.MaxLength > this._binaryMaxLength)
                            this.MaxLength = this._binaryMaxLength;
                    }
                    else if (this._numeralType == NumeralType.Hex)
                    {
                        if (this.MaxLength > this._hexMaxLength)
                            this.MaxLength = this._hexMaxLength;
                    }
                    else if (this._numeralType == NumeralType.Decimal)
                    {
                        if (this.MaxLength > this._decimalMaxLength)
                            this.MaxLength = this._decimalMaxLength;
                    }
                }
            }
        }

        public string Value
        {
            get
            {
                switch (this._numeralType)
                {
                    case NumeralType.Decimal:
                        return this._value.ToString();
                    case NumeralType.Hex:
                        // Hex output is upper case with no prefix or padding, so 255 gives "FF".
                        return this._value.ToString("X");
                    case NumeralType.Binary:
                        return Convert.ToString(this._value, 2);
                    default:
                        throw new Exception("NumeralType not defined.");
                }
            }
            set
            {
                // Each check shows a message box and returns early, leaving _value and Text
                // unchanged.
                foreach (char c in value.ToCharArray())
                {
                    if (!this.charAllowed(c))
                    {
                        MessageBox.Show("Value is not legal !", "Error");
                        return;
                    }
                }
                if (value.Length > this.MaxLength)
                {
                    MessageBox.Show("Value length is over max length l !", "Error");
                    return;
                }
                switch (this._numeralType)
                {
                    case NumeralType.Decimal:
                        // Parsing as Int64 first lets out-of-range input be detected instead of
                        // throwing. For example, "9999999999" is clamped to 2147483647.
                        if (Convert.ToInt64(value) > int.MaxValue)
                        {
                            value = Convert.ToString(int.MaxValue, 10);
                            string messageText = string.Format("Value is over maximum value ({0}),\r\nForce value to {0}.", (object)value);
                            MessageBox.Show(messageText, "Error");
                        }
                        this._value = Convert.ToInt32(value);
                        break;
                    case NumeralType.Hex:
                        // "FFFFFFFF" fits the 8-digit hex cap but is 4294967295. It becomes
                        // "7fffffff", which later shows as "7FFFFFFF".
                        if (Convert.ToInt64(value, 16) > int.MaxValue)
                        {
                            value = Convert.ToString(int.MaxValue, 16);
                            string messageText = string.Format("Value is over maximum value ({0}),\r\nForce value to {0}.", (object)value);
                            MessageBox.Show(messageText, "Error");
                        }
                        this._value = Convert.ToInt32(value, 16);
                        break;
                    case NumeralType.Binary:
                        if (Convert.ToInt64(value, 2) > int.MaxValue)
                        {
                            value = Convert.ToString(int.MaxValue, 2);
                            string messageText = string.Format("Value is over maximum value ({0}),\r\nForce value to {0}.", (object)value);
                            MessageBox.Show(messageText, "Error");
                        }
                        this._value = Convert.ToInt32(value, 2);
                        break;
                    default:
                        throw new Exception("NumeralType not defined.");
                }
                // For example, with MaxValue 100 and decimal input "200", _value becomes 100 and
                // the box shows "100".
                if (this.MaxValue != 0 && this._value > this.MaxValue)
                {
                    this._value = this.MaxValue;
                    switch (this._numeralType)
                    {
                        case NumeralType.Decimal:
                            value = this._value.ToString();
                            break;
                        case NumeralType.Hex:
                            value = this._value.ToString("X");
                            break;
                        case NumeralType.Binary:
                            value = Convert.ToString(this._value, 2);
                            break;
                    }
                    this.Text = value.ToUpper();
                    string warningText = string.Format("Value is over maximum value ({0}),\r\nForce value to {0}.", (object)this.MaxValue);
                    MessageBox.Show(warningText, "Error");
                }
                else
                {
                    this.Text = value.ToUpper();
                }
            }
        }

        public int MaxValue { get { return this._maxValue; } set { this._maxValue = value; } }

        [DisplayName("Enabled")]
        public bool SdEnabled { get { return this._sdEnabled; } set { this._sdEnabled = value; } }

        [DisplayName("Visible")]
        public bool SdVisible { get { return this._sdVisible; } set { this._sdVisible = value; } }

        public SdTextBox()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.MaxLength = this._decimalMaxLength;
            this.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.KeyPress += this.SdTextBox_KeyPress;
            this.Validating += this.SdTextBox_Validating;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Backspace (char 8) is let through so the user can still delete. Any other character
        /// outside the current base's list is swallowed.
        /// </summary>
        private void SdTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
                return;

            if (!this.charAllowed(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Returns true only if the character is a digit of the current base. An unknown
        /// NumeralType throws.
        /// </summary>
        private bool charAllowed(char input)
        {
            int num = -1;
            switch (this._numeralType)
            {
                case NumeralType.Decimal:
                    num = this._decimalCharList.IndexOf(input);
                    break;
                case NumeralType.Hex:
                    num = this._hexCharList.IndexOf(input);
                    break;
                case NumeralType.Binary:
                    num = this._binaryCharList.IndexOf(input);
                    break;
                default:
                    throw new Exception("NumeralType not defined.");
            }
            return num != -1;
        }

        private void SdTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Empty text is treated as zero and OnValueChanged is not raised.
            if (this.Text == string.Empty)
            {
                this._value = 0;
                this.Text = "0";
            }
            else
            {
                this.Text = this.Text.ToUpper();
                // If the setter rejects the text, _value stays as it was, so the event below
                // carries the previous number.
                this.Value = this.Text;
                if (this.OnValueChanged != null)
                    this.OnValueChanged(new VariableSetting(this._variableName, this._value));
            }
        }

        /// <summary>
        /// Applies the stored design flags to the live control.
        /// </summary>
        public void initialize()
        {
            this.Enabled = this._sdEnabled;
            this.Visible = this._sdVisible;
        }

        public event Action<VariableSetting> OnValueChanged;

        public int getValue()
        {
            return this._value;
        }

        /// <summary>
        /// Ignores settings for other variables. The text is formatted in the current base, but
        /// _value and MaxValue are applied only when Validating later runs.
        /// </summary>
        public void setValue(VariableSetting args)
        {
            if (args.VariableName != this._variableName) return;

            if (this._numeralType == NumeralType.Binary)
            {
                this.Text = Convert.ToString(args.Value, 2);
            }
            else if (this._numeralType == NumeralType.Hex)
            {
                this.Text = args.Value.ToString("X");
            }
            else
            {
                this.Text = args.Value.ToString();
            }
        }

        /// <summary>
        /// Exposes the current number under the single key "Value".
        /// </summary>
        public Dictionary<string, int> getMemValueTable()
        {
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            dictionary.Add("Value", this._value);
            return dictionary;
        }
    }
}
