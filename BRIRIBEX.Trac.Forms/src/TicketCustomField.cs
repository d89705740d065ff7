/*
 * Builds a caption label and an input control for one ticket custom field from its XML-RPC
 * attributes, and exposes the field's value as a string whatever the control kind. The constructor
 * makes the caption and then CreateControl picks the control. CreateControl checks the field name
 * first, using a date picker or a read-only label for particular names, and otherwise uses the
 * "type" attribute. Value converts in both directions: a checkbox maps to "1"/"0", a radio panel
 * maps to the text of its checked option, and any other control maps to its Text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BRIRIBEX.Trac.Forms
{
	public class TicketCustomField
	{
		XmlRpcAttributes Attributes;
		public string Name { get { return this.Attributes.Get<string>( "name" ); } }
		public Label Caption { get; private set; }
		public Control ValueControl { get; private set; }
		public string Value
		{
			get
			{
				// "1"/"0" is the same encoding CreateControl parses from the "value" attribute
				// when it builds the checkbox.
				if( this.ValueControl is CheckBox )
				{
					var checkbox = this.ValueControl as CheckBox;
					if( !checkbox.Checked )
					{
						return "0";
					}
					return "1";
				}
				if( this.ValueControl is Panel )
				{
					var panel = this.ValueControl as Panel;
					// The panel holds only the RadioButtons added by CreateControl, so the cast
					// holds. The first checked option is returned, and "" is returned when none is
					// checked.
					foreach( RadioButton r in panel.Controls )
					{
						if( r.Checked )
						{
							return r.Text;
						}
					}
					return "";
				}
				// Text boxes, combo boxes, date pickers and the totalhours label all go through
				// Text.
				return this.ValueControl.Text;
			}
			set
			{
				if( this.ValueControl is CheckBox )
				{
					var checkbox = this.ValueControl as CheckBox;
					// Any string other than "1", including null, unchecks the box.
					checkbox.Checked = value == "1";
				}
				else if( this.ValueControl is Panel )
				{
					var panel = this.ValueControl as Panel;
					foreach( RadioButton r in panel.Controls )
					{
						// Every button is assigned, so a value that matches no option leaves all
						// of them unchecked.
						r.Checked = (r.Text == value);
					}
				}
				else
				{
					this.ValueControl.Text = value;
				}
			}
		}
		//----------------------------------------------------------------------
		public TicketCustomField( XmlRpcAttributes Attributes )
		{
			this.Attributes = Attributes;
			Label label = new System.Windows.Forms.Label();
			label.AutoSize = false;
			// A full-width colon is appended, so the "label" attribute itself should not end with
			// one.
			label.Text = Attributes.Get<string>( "label" ) + "：";
			label.TextAlign = ContentAlignment.MiddleRight;
			label.Size = new Size( 100, 12 );
			this.Caption = label;
			this.ValueControl = this.CreateControl();
			// Every control gets the same 161×19 size, including the radio panel and the multiline
			// textarea.
			this.ValueControl.Size = new Size( 161, 19 );
		}
		//--------------------------------------------------------------
		private Control CreateControl()
		{
			// The name checks run before the type switch, so these fields get a date picker
			// whatever their declared type.
			if( this.Attributes.Get<string>( "name" ) == "due_assign" || this.Attributes.Get<string>( "name" ) == "due_close" )
			{
				DateTimePicker control = new DateTimePicker();
				control.Format = DateTimePickerFormat.Short;
				return control;
			}
			if( this.Attributes.Get<string>( "name" ) == "totalhours" )
			{
				// totalhours is shown as a read-only label; setting Value still overwrites its
				// Text.
				var lb = new Label();
				lb.Text = Attributes.Get<string>( "value" );
				return lb;
			}
			switch( this.Attributes.Get<string>( "type" ) )
			{
				case "text":
					return new TextBox
					{
						Text = this.Attributes.Get<string>( "value" ),
					};
				case "checkbox":
					return new CheckBox
					{
						Checked = int.Parse( this.Attributes.Get<string>( "value" ) ) == 1,
					};
				// Radio buttons are placed left to right. Each X is advanced by the width of the
				// previous button, so widths 40 and 55 give X positions of 0, 40 and 95.
				case "radio":
					{
						var panel = new Panel();
						Point point = new Point();
						foreach( var option in this.Attributes.Get<string[]>( "options" ) )
						{
							var radio = new RadioButton()
							{
								AutoSize = true,
								Text = option,
								Location = point,
								Checked = option == this.Attributes.Get<string>( "value" ),
							};
							panel.Controls.Add( radio );
							point.X += radio.Size.Width;
						}
						return panel;
					}
				case "select":
					{
						var combobox = new ComboBox()
						{
							DropDownStyle = ComboBoxStyle.DropDownList,
						};
						var options = this.Attributes.Get<string[]>( "options" );
						// With no options the combo box stays empty and "value" is ignored.
						if( options != null )
						{
							foreach( var option in options )
							{
								combobox.Items.Add( option );
							}
							var value = Attributes.Get<string>( "value" );
							if( string.IsNullOrEmpty( value ) )
							{
								// An empty value selects the first option, which requires the
								// options array to hold at least one entry.
								combobox.SelectedIndex = 0;
							}
							else
							{
								combobox.Text = value;
							}
						}
						return combobox;
					}
				case "textarea":
					return new TextBox
					{
						AcceptsReturn = true,
						Multiline = true,
						ScrollBars = ScrollBars.Both,
						Text = this.Attributes.Get<string>( "value" ),
					};
			}
			// Any type not listed above makes construction fail with ArgumentException.
			throw new ArgumentException();
		}
	}
}
