/*
 * Shows the parameters of one ingest source as labelled controls grouped by group name, and sends
 * each edit back to their owner. Loading takes either an encoder or a source user, and setting one
 * clears the other. It walks the parameters with StartSourceParameterNavigation and
 * GetNextSourceParameter, making one group per distinct group name and one control per parameter
 * according to its GUI type. Each control keeps its parameter in Tag, and its change handler
 * copies the new value in and passes it to SetParameter, which calls whichever owner is set. The
 * ignoreEvents flag holds back that sending while the panel updates controls itself.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elnenor.Forms.Controls;

using Ingest.Services;

using Engine.Utility.Language;

namespace Engine.Controls
{
	public class CtrlSourceParametersPanel : MI2Controls.ParameterGroupList
	{
		/// <summary>
		/// Group controls keyed by the untranslated group name, so parameters that share a group
		/// name land in one group; emptied by Clear.
		/// </summary>
		private Hashtable _paramgroupctrls;
		/// <summary>
		/// Parameter rows keyed by KeyID, where a later parameter with the same KeyID replaces the
		/// earlier entry; ParameterComboChanged looks rows up here to rewrite a combo's text.
		/// </summary>
		private Hashtable _paramctrls;
		/// <summary>
		/// While true, change handlers skip SetParameter, so nothing is sent to the owner.
		/// </summary>
		private bool ignoreEvents;

		/// <summary>
		/// The encoder and the source user are alternatives: each member that assigns one of them
		/// sets the other to null, and SetParameter and LoadSettings try the encoder first.
		/// </summary>
		private IngestCoreLib.IMIEncoder _encoder;
		private IngestCoreLib.IMISourceUser _sourceUser;
		/// <summary>
		/// Source whose parameters are shown; its SourceID drives navigation, and its Type decides
		/// whether SetParameter rebuilds the panel.
		/// </summary>
		private IngestCoreLib._MISource _source;

		private IObmenoLanguageProvider m_languageProvider;

		public Hashtable SourceParameterGroups
		{
			get
			{
				return _paramgroupctrls;
			}
		}

		public Hashtable SourceParameters
		{
			get
			{
				return _paramctrls;
			}
		}

		public IngestCoreLib.IMIEncoder EncoderPlugin
		{
			get
			{
				return _encoder;
			}
			set
			{
				_encoder = value;
				_sourceUser = null;
			}
		}

	    /// <summary>
	    /// Several handlers reset the flag to false when they finish, so a true set here lasts only
	    /// until the next such change event.
	    /// </summary>
	    internal void SetSuppressUpdates(bool value) 
	    {
	        ignoreEvents = value;
	    }
	    
		public IngestCoreLib.IMISourceUser SourceUser
		{
			get
			{
				return _sourceUser;
			}
			set
			{
				_sourceUser = value;
				_encoder = null;
			}
		}

		public IngestCoreLib._MISource Source {
			get { return _source;}
			set { _source = value; }
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Both hashtables are created here, and the other two constructors chain to this one, so
		/// Clear and the loaders always find them.
		/// </summary>
		public CtrlSourceParametersPanel()
		{
			InitializeComponent();
			m_languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
			_paramgroupctrls = new Hashtable();
			_paramctrls = new Hashtable();
		}

		public CtrlSourceParametersPanel(IngestCoreLib.IMIEncoder encoder, IngestCoreLib._MISource source)
			:
			this()
		{
			_sourceUser = null;
			_encoder = encoder;
			_source = source;
		}

		public CtrlSourceParametersPanel(IngestCoreLib.IMISourceUser sourceUser, IngestCoreLib._MISource source)
			:
			this()
		{
			_encoder = null;
			_sourceUser = sourceUser;
			_source = source;
		}

		#region Business methods
		/// <summary>
		/// Rebuilds the panel from the encoder's parameters for the given source. Clear drops the
		/// previous groups and rows, the loop runs while GetNextSourceParameter returns 0 and stops
		/// on any other result, and SuspendLayout and ResumeLayout keep the panel from laying out
		/// again after each added row.
		/// </summary>
		public void LoadSourceParameters(IngestCoreLib.IMIEncoder encoder, IngestCoreLib._MISource source)
		{
			_sourceUser = null;
			_encoder = encoder;
			_source = source;

			SuspendLayout();
			Clear();

			this.Tag = source;
			encoder.StartSourceParameterNavigation(source.SourceID);
			IngestCoreLib._MIParameter param = new IngestCoreLib._MIParameter();
			while (encoder.GetNextSourceParameter(source.SourceID, ref param) == 0)
			{
				// The lookup uses the raw group name while the label is translated, so two names
				// that translate alike still make two groups.
				MI2Controls.ParameterGroup grp = (MI2Controls.ParameterGroup)_paramgroupctrls[param.GroupName];
				if (grp == null)
				{
				    grp = this.AddGroup(m_languageProvider.TryGetStatement("pl.encoder.source.parameters", param.GroupName, true));
					_paramgroupctrls[param.GroupName] = grp;
				}
				AddParameterToControl(grp, param);
				param = new IngestCoreLib._MIParameter();
			}
			ResumeLayout();
		}

		/// <summary>
		/// Same rebuild as the encoder overload, reading the parameters through the source user
		/// instead.
		/// </summary>
		public void LoadSourceParameters(IngestCoreLib.IMISourceUser sourceUser, IngestCoreLib._MISource source)
		{
			_encoder = null;
			_sourceUser = sourceUser;
			_source = source;

			SuspendLayout();
			Clear();

			this.Tag = source;
			_sourceUser.StartSourceParameterNavigation(source.SourceID);
			IngestCoreLib._MIParameter param = new IngestCoreLib._MIParameter();
			while (_sourceUser.GetNextSourceParameter(source.SourceID, ref param) == 0)
			{
				MI2Controls.ParameterGroup grp = (MI2Controls.ParameterGroup)_paramgroupctrls[param.GroupName];
				if (grp == null)
				{
				    grp = this.AddGroup(m_languageProvider.TryGetStatement("pl.encoder.source.parameters", param.GroupName, true));
					_paramgroupctrls[param.GroupName] = grp;
				}
				AddParameterToControl(grp, param);
				param = new IngestCoreLib._MIParameter();
			}
			ResumeLayout();
		}

		/// <summary>
		/// Besides the base controls, both maps are emptied so that no lookup returns a row or
		/// group from an earlier load.
		/// </summary>
		public void Clear()
		{
			base.Clear();
			_paramgroupctrls.Clear();
			_paramctrls.Clear();
		}

		/// <summary>
		/// Builds one row for the parameter, choosing the control by its GUI type. Each branch
		/// stores the parameter in the control's Tag. ReadOnly maps to Enabled, or to the text
		/// box's own ReadOnly. A GUI type that matches no branch leaves the row null, and that null
		/// is still stored under the KeyID.
		/// </summary>
		private void AddParameterToControl(MI2Controls.ParameterGroup paramGroupCtrl, IngestCoreLib._MIParameter param)
		{
			MI2Controls.Parameter paramCtrl = null;

		    string labelValue = m_languageProvider.TryGetStatement("pl.encoder.source.parameters", param.Name, true);

			if (param.GUIType == IngestCoreLib._MIParameterGUIType.MIParameterCheckBox)
			{
				ObmenoCheckBox paramControl = new ObmenoCheckBox();
				paramCtrl = paramGroupCtrl.AddParameter(labelValue, paramControl);
				// The initial value is set before CheckedChanged is hooked, so filling the control
				// sends nothing back; the other value-bearing branches keep the same order.
				paramControl.Checked = Convert.ToBoolean(param.Value);
				paramControl.CheckedChanged += new EventHandler(ParameterCheckChanged);
				paramControl.Tag = param;
				paramControl.Enabled = !Convert.ToBoolean(param.ReadOnly);
			
			}
			else if (param.GUIType == IngestCoreLib._MIParameterGUIType.MIParameterComboBox)
			{
				MtsComboBox paramControl = new MtsComboBox();
				paramControl.DropDownStyle = ComboBoxStyle.DropDownList;
				// ValueList is read as two rows: row 1 holds the names shown as items, and row 0
				// holds the matching values that ParameterComboChanged sends. With GetLength(1) of
				// 3, the items are ValueList[1,0] to ValueList[1,2], and choosing the third sends
				// ValueList[0,2].
				for (int i = 0; i < param.ValueList.GetLength(1); i++)
				{
					paramControl.Items.Add(param.ValueList.GetValue(1,i));
				}
				paramControl.MaxDropDownItems = 20;
				paramCtrl = paramGroupCtrl.AddParameter(labelValue, paramControl);
				paramCtrl.ParameterControl.Text = param.FriendlyValue.ToString();
				paramControl.SelectedIndexChanged += new EventHandler(ParameterComboChanged);
				paramControl.Tag = param;
				paramControl.Enabled = !Convert.ToBoolean(param.ReadOnly);
			
			}
			else if (param.GUIType == IngestCoreLib._MIParameterGUIType.MIParameterNumericUpDown)
			{
				MtsNumericUpDown paramControl = new MtsNumericUpDown();
				paramControl.Dock=DockStyle.Left;
				paramCtrl = paramGroupCtrl.AddParameter(labelValue, paramControl);
				paramControl.Maximum = Convert.ToDecimal(param.MaxValue);
				paramControl.Minimum = Convert.ToDecimal(param.MinValue);
				Type paramType = param.Value.GetType();
				// Only double and float values get two decimal places, so 1.5 shows as 1.50.
				if(paramType == typeof(double) || paramType == typeof(float))
				{
					paramControl.DecimalPlaces = 2;
				}
				paramControl.Value = Convert.ToDecimal(param.Value);
				paramControl.ValueChanged += new EventHandler(ParameterIntegerChanged);
				paramControl.Tag = param;
				paramControl.Enabled = !Convert.ToBoolean(param.ReadOnly);
				// The tooltip shows the raw bounds, e.g. min: 0 ; max: 100 for a range of 0 to
				// 100.
				paramCtrl.ConrolToolTip = new System.Windows.Forms.ToolTip();
				paramCtrl.ConrolToolTip.SetToolTip(paramControl,String.Format("min: {0} ; max: {1}",param.MinValue,param.MaxValue));
			
			}
			else if (param.GUIType == IngestCoreLib._MIParameterGUIType.MIParameterTextBox)
			{
				// Passing null lets the group create its own control; this branch then expects it
				// to be a ObmenoTextBox.
				paramCtrl = paramGroupCtrl.AddParameter(labelValue, null);
				ObmenoTextBox paramControl  = (ObmenoTextBox) paramCtrl.ParameterControl;
				paramControl.ReadOnly = Convert.ToBoolean(param.ReadOnly);
				paramControl.Text = param.Value != null ? param.Value.ToString() : null;
				paramControl.TextChanged += new EventHandler(ParameterTextChanged);
				paramControl.Tag = param;

			}
			else if (param.GUIType == IngestCoreLib._MIParameterGUIType.MIParameterButton)
			{
				MtsButton paramControl  = new MtsButton();
				paramControl.Tag = param;
				paramControl.Click += new EventHandler(ParameterButtonFired);
				// The button caption is the raw parameter name, while its row label is the
				// translated one.
				paramControl.Text = param.Name;
				paramControl.Enabled = !Convert.ToBoolean(param.ReadOnly);

				paramCtrl = paramGroupCtrl.AddParameter(labelValue, paramControl);

			}
			else if (param.GUIType == IngestCoreLib._MIParameterGUIType.MIParameterMultiSelectCombo)
            {
                MtsCheckedCombobox paramControl = new MtsCheckedCombobox();
                paramControl.Tag=param;
                PopulateCheckedItems(param, paramControl);
                paramControl.Enabled = !Convert.ToBoolean(param.ReadOnly);
                paramControl.CheckedItemsChanged += new EventHandler(ParameterCheckedCheckboxChanged);
                paramCtrl = paramGroupCtrl.AddParameter(labelValue, paramControl);

            }
            else if (param.GUIType == IngestCoreLib._MIParameterGUIType.MIParameterNone)
            {
                // A parameter with no GUI type is shown in a read-only text box with no handler,
                // so it is never sent back.
                paramCtrl = paramGroupCtrl.AddParameter(labelValue, null);
                ObmenoTextBox paramControl = (ObmenoTextBox)paramCtrl.ParameterControl;
                paramControl.ReadOnly = true;
                paramControl.Text = param.Value != null ? param.Value.ToString() : null;
                paramControl.Tag = param;
            }
			_paramctrls[param.KeyID] = paramCtrl;
		}

	    /// <summary>
	    /// Fills the multi-select combo from row 1 of ValueList and checks each entry that appears
	    /// in the parameter's current value. That value is read as a semicolon-separated list with
	    /// empty pieces dropped: a Value of A;;C with entries A, B and C checks A and C. The match
	    /// is exact and case-sensitive, and a null or empty Value leaves all items unchecked. Each
	    /// item uses the same string as its text and its value.
	    /// </summary>
	    internal void PopulateCheckedItems(IngestCoreLib._MIParameter param, MtsCheckedCombobox paramControl)
	    {
	        List<string> checkedValues = new List<string>();
	        string checkedValuesAsString = null;
	        if (param.Value != null)
	        {
	            checkedValuesAsString = param.Value.ToString();
	        }
	        if (!String.IsNullOrEmpty(checkedValuesAsString))
	        {
	            var snsepList = checkedValuesAsString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
	            if (snsepList.Length > 0)
	            {
	                checkedValues.AddRange(snsepList);
	            }
	        }

	        for (int i = 0; i < param.ValueList.GetLength(1); i++)
	        {
	            string value = param.ValueList.GetValue(1, i).ToString();
	            paramControl.Items.Add(new MtsCheckedListBoxItem(value, value, (checkedValues.Contains(value) ? CheckState.Checked : CheckState.Unchecked)));
	        }
	        paramControl.UpdateText();
	    }


		/// <summary>
		/// A click sends the parameter as loaded, without changing any value.
		/// </summary>
		private void ParameterButtonFired(object sender, EventArgs e)
		{
			MtsButton button = (MtsButton)sender;
			IngestCoreLib._MIParameter param = (IngestCoreLib._MIParameter)button.Tag;
			if(!ignoreEvents)
			{
				this.SetParameter(param.OwnerID, ref param);
			}
			// Because the flag is cleared after every event, a suppression set beforehand covers
			// only one event.
			ignoreEvents = false;
		}

		private void ParameterCheckChanged(object sender, EventArgs e)
		{
			ObmenoCheckBox checkBox = (ObmenoCheckBox)sender;
			IngestCoreLib._MIParameter param = (IngestCoreLib._MIParameter)checkBox.Tag;
			param.Value = checkBox.Checked;
			if(!ignoreEvents)
			{
				this.SetParameter(param.OwnerID, ref param);
			}
			ignoreEvents = false;
		}

		/// <summary>
		/// Converts the text to the runtime type of the current Value: for an Int32 value, 12
		/// becomes the number 12. An empty box throws FormatException, and 70000 for an Int16 value
		/// throws OverflowException; both leave the handler without sending. A Value of any other
		/// type, or null, stays unchanged, but FriendlyValue still takes the text and the parameter
		/// is still sent.
		/// </summary>
		private void ParameterTextChanged(object sender, EventArgs e)
		{
			ObmenoTextBox textBox = (ObmenoTextBox)sender;
			IngestCoreLib._MIParameter param = (IngestCoreLib._MIParameter)textBox.Tag;
			// Converts the text to the type of the current value; text that is no number of that
			// type (an emptied box, a number still being typed) is not sent.
			try
			{
				if (param.Value is string)
				{
					param.Value = textBox.Text;
				}
				else if (param.Value is decimal)
				{
					param.Value = Convert.ToDecimal(textBox.Text);
				}
				else if (param.Value is double)
				{
					param.Value = Convert.ToDouble(textBox.Text);
				}
				else if (param.Value is float)
				{
					param.Value = Convert.ToSingle(textBox.Text);
				}
				else if (param.Value is Int16)
				{
					param.Value = Convert.ToInt16(textBox.Text);
				}
				else if (param.Value is Int32)
				{
					param.Value = Convert.ToInt32(textBox.Text);
				}
				else if (param.Value is Int64)
				{
					param.Value = Convert.ToInt64(textBox.Text);
				}
				else if (param.Value is UInt16)
				{
					param.Value = Convert.ToUInt16(textBox.Text);
				}
				else if (param.Value is UInt32)
				{
					param.Value = Convert.ToUInt32(textBox.Text);
				}
				else if (param.Value is UInt64)
				{
					param.Value = Convert.ToUInt64(textBox.Text);
				}
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				// The flag is cleared here as well, so a suppressed event whose text fails to
				// parse does not carry the suppression on to the next event.
				ignoreEvents = false;
				return;
			}
			param.FriendlyValue = textBox.Text;
			if(!ignoreEvents)
			{
				this.SetParameter(param.OwnerID, ref param);
			}
			ignoreEvents = false;
		}

		/// <summary>
		/// Converts the control's decimal back to the runtime type of the current Value, so an
		/// Int32 parameter stays Int32; a Value of any other type is left as it is. FriendlyValue
		/// becomes the decimal's string form.
		/// </summary>
		private void ParameterIntegerChanged(object sender, EventArgs e)
		{
			MtsNumericUpDown textBox = (MtsNumericUpDown)sender;
			IngestCoreLib._MIParameter param = (IngestCoreLib._MIParameter)textBox.Tag;
			if (param.Value is decimal)
			{
				param.Value = Convert.ToDecimal(textBox.Value);
			}
			else if (param.Value is double)
			{
				param.Value = Convert.ToDouble(textBox.Value);
			}
			else if (param.Value is float)
			{
				param.Value = Convert.ToSingle(textBox.Value);
			}
			else if (param.Value is Int16)
			{
				param.Value = Convert.ToInt16(textBox.Value);
			}
			else if (param.Value is Int32)
			{
				param.Value = Convert.ToInt32(textBox.Value);
			}
			else if (param.Value is Int64)
			{
				param.Value = Convert.ToInt64(textBox.Value);
			}
			else if (param.Value is UInt16)
			{
				param.Value = Convert.ToUInt16(textBox.Value);
			}
			else if (param.Value is UInt32)
			{
				param.Value = Convert.ToUInt32(textBox.Value);
			}
			else if (param.Value is UInt64)
			{
				param.Value = Convert.ToUInt64(textBox.Value);
			}
			param.FriendlyValue = textBox.Value.ToString();

			if(!ignoreEvents)
			{
				this.SetParameter(param.OwnerID, ref param);
			}
			ignoreEvents = false;
		}

		/// <summary>
		/// Sends the value at the chosen index from row 0 of ValueList, with the row 1 name as the
		/// friendly value. If sending fails, the handler asks the owner for the parameter again.
		/// When that read returns 0, the combo's text is reset to the returned friendly value.
		/// </summary>
		private void ParameterComboChanged(object sender, EventArgs e)
		{
			MtsComboBox comboBox = (MtsComboBox)sender;
			IngestCoreLib._MIParameter param = (IngestCoreLib._MIParameter)comboBox.Tag;
			param.Value = param.ValueList.GetValue(0, comboBox.SelectedIndex);
			param.FriendlyValue = param.ValueList.GetValue(1, comboBox.SelectedIndex);

			if(!ignoreEvents && !SetParameter(param.OwnerID, ref param ))
			{
				bool invalidParameterReviced = false;
				if(_encoder != null)
				{
					invalidParameterReviced = _encoder.GetSourceParameter(param.OwnerID, ref param) == 0 ? true : false;
				}
				else if(_sourceUser != null)
				{
					invalidParameterReviced = _sourceUser.GetSourceParameter(param.OwnerID, ref param) == 0 ? true : false;
				}
				if(invalidParameterReviced)
				{
					// The flag is raised so that the selection change caused by rewriting the text
					// is not sent back; any failure while rewriting is ignored.
					ignoreEvents = true;
					try
					{
						((MI2Controls.Parameter)_paramctrls[param.KeyID]).ParameterControl.Text = param.FriendlyValue.ToString();
					}
					catch {}
					ignoreEvents = false;
				}
			}
			ignoreEvents = false;
		}

        /// <summary>
        /// Joins the RealValue of each checked item with semicolons and stores the result as the
        /// new Value: checked A and C give A;C, and no checked items give an empty string. The
        /// trailing separator is cut off, and FriendlyValue is left untouched.
        /// </summary>
        private void ParameterCheckedCheckboxChanged(object sender, EventArgs e)
        {
            MtsCheckedCombobox checkedCombobox = (MtsCheckedCombobox)sender;
            IngestCoreLib._MIParameter param = (IngestCoreLib._MIParameter)checkedCombobox.Tag;

            List<MtsCheckedListBoxItem> checkedItems = checkedCombobox.GetCheckedItems();
            string newParamValue = "";
            for (int i = 0; i < checkedItems.Count; i++)
            {
                newParamValue += checkedItems[i].RealValue + ";";
            }
            if (newParamValue.Length > 0)
            {
                newParamValue = newParamValue.Substring(0, newParamValue.Length - 1);
            }
            param.Value = newParamValue;

            if (!ignoreEvents)
            {
                this.SetParameter(param.OwnerID, ref param);
            }
        }

		/// <summary>
		/// Returns true only when the owner's call returns 0, and false when neither an encoder nor
		/// a source user is set. The deferred rebuild is scheduled whether or not the encoder
		/// accepted the value, and the source user path never rebuilds the panel.
		/// </summary>
		private bool SetParameter(System.UInt16 ownerID, ref IngestCoreLib._MIParameter param)
		{
			bool res = false;
			if(_encoder != null)
			{
				res = _encoder.SetSourceParameter(ownerID, ref param) == 0 ? true : false;
			    // For a camera source the whole panel is rebuilt after the change so values the
			    // source adjusted show up; not after a text box edit, which is sent at each keystroke
			    // while the box is still typed in. BeginInvoke defers this until the current event
			    // handler has returned, because the rebuild disposes the control that raised the event.
			    if (_source.Type  ==  IngestCoreLib._MISourceType.ST_LiveSrc && param.GUIType != IngestCoreLib._MIParameterGUIType.MIParameterTextBox) // live source, update gui
			    {
                    this.BeginInvoke(new Action(() =>
                    {
		                    // The flag is held up during the rebuild so that any change events
		                    // raised while controls are refilled are not sent back.
		                    ignoreEvents = true;
                            LoadSettings();
		                    ignoreEvents = false;
		                    
                    }));
			    }
			}
			else if(_sourceUser != null)
			{
				res = _sourceUser.SetSourceParameter(ownerID, ref param) == 0 ? true : false;
			}
			return res;
		}


		/// <summary>
		/// Rebuilds the panel from whichever owner is set, trying the encoder first and using the
		/// stored source; when neither is set, the panel is only emptied.
		/// </summary>
		public void LoadSettings()
		{
			if(_encoder != null)
			{
				LoadSourceParameters(_encoder, _source);
			}
			else if(_sourceUser != null)
			{
				LoadSourceParameters(_sourceUser, _source);
			}
			else
			{
				this.Clear();
			}
		}

		#endregion

		#region Cleanup
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the container created in InitializeComponent before the base control
			// releases its own resources.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

		}
		#endregion

		#endregion
	}
}
