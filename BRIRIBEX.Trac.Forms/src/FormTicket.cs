/*
 * Shows a dialog that creates a new ticket or edits an existing one, depending on which
 * constructor is used. When the form is shown it disables itself, and a BackgroundWorker loads the
 * ticket field definitions, the option lists and, when editing, the change log into fields. The
 * completion handler then fills the combo boxes, lays out the custom fields, loads the ticket's
 * values and history, and enables the form again. Saving copies the controls back into NewTicket
 * and calls Create or Update on it. Change-log comments are kept apart from the list rows and
 * shown when a row of their timestamp group is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BRIRIBEX.Trac;
using CookComputing.XmlRpc;


namespace BRIRIBEX.Trac.Forms
{
    public partial class FormTicket : Form
    {
        /// <summary>
        /// Holds the ticket being created or edited. Its getter is public, so a caller can read the
        /// saved ticket after the dialog closes.
        /// </summary>
        public Ticket NewTicket { get; private set; }

        /// <summary>
        /// Field definitions from Ticket.GetTicketFields. Initialize reads each entry's "name" and
        /// "value" keys and treats any entry with a "custom" key as a custom field.
        /// </summary>
        private XmlRpcStruct[] TicketFields;
        /// <summary>
        /// Custom fields currently placed on the base-info tab, in layout order. Their count drives
        /// the grid position of the next one.
        /// </summary>
        private List<TicketCustomField> CustomField = new List<TicketCustomField>();

        private string[] AllTicketTypeNames;
        private string[] AllPriorityNames;
        private string[] AllMilestoneNames;
        private string[] AllComponentNames;
        /// <summary>
        /// These two arrays are filled once at construction and fetched again in
        /// backgroundWorker_DoWork, which replaces them before Initialize reads them.
        /// </summary>
        private string[] AllVersionNames = Version.GetAll();
        private string[] AllSeverityNames = TracNameAndValueField<ISeverity>.GetAll();

        private string ProjectName;

        /// <summary>
        /// True for a new ticket. It decides whether the history tab is kept, whether the change
        /// log is fetched, and whether saving calls Create or Update.
        /// </summary>
        private bool IsCreate = true;
        /// <summary>
        /// Filled only in edit mode, by backgroundWorker_DoWork.
        /// </summary>
        private List<TicketChangeLog> ChangeLogs;

        /// <summary>
        /// Maps a change-log group index to the comment text of that group, joined with "\n" when a
        /// group has more than one comment.
        /// </summary>
        private Dictionary<int, string> Comments = new Dictionary<int, string>();


        /// <summary>
        /// Create Ticket
        /// </summary>
        public FormTicket( string ProjectName )
        {
            // The controls must exist before the caption and button texts below can be set.
            InitializeComponent();

            NewTicket      = new Ticket();
            IsCreate       = true;
            this.ProjectName = ProjectName;

            this.Text                   = this.ProjectName + " : チケットの作成";
            buttonCreate.Text           = "作成(&S)";
            buttonCreateNext.Enabled    = true;
            buttonCreateNext.Visible    = true;

        }
        /// <summary>
        /// Edit Ticket
        /// </summary>
        public FormTicket( Ticket ticket , string ProjectName ) : this (ProjectName)
        {
            // The chained constructor has already built a blank Ticket and set create mode, so
            // both are replaced here.
            NewTicket      = ticket;
            IsCreate       = false;
            
            this.Text                   = this.ProjectName + " : チケットの編集";
            buttonCreate.Text           = "編集(&E)";
            buttonCreateNext.Enabled    = false;
            buttonCreateNext.Visible    = false;
        }
                
        
        private void FormTicket_Load( object sender, EventArgs e )
        {
        }


        /// <summary>
        /// Resets the inputs and refills every list from the arrays that backgroundWorker_DoWork
        /// loaded, so it must run only after that work is done. It then applies server defaults and
        /// builds the custom field controls.
        /// </summary>
        private void Initialize()
        {
            // Each caption sits 3 pixels lower than its value control, the same offset the
            // built-in labels have against their boxes (303 against 300, for example).
            Point[] captionLocations = { new Point(4  , 403),
                                         new Point(273, 403),};
            Point[] valueLocations = { new Point(105,400),
                                       new Point(379,400)};

            textBoxSummary.Text         = "";
            textBoxDescription.Text     = "";
            textBoxKeyword.Text         = "";
            textBoxCC.Text              = "";
            textBoxOwner.Text           = "";

            // A new ticket starts with Trac.UserName as the reporter. In edit mode
            // UpdateEditTicket overwrites it later.
            textBoxReporter.Text = Trac.UserName;

            // create item
            comboBoxType.Items.Clear();
            foreach( string tmp in AllTicketTypeNames )
            {
                comboBoxType.Items.Add( tmp );
            }

            comboBoxPriority.Items.Clear();
            foreach( string tmp in AllPriorityNames )
            {
                comboBoxPriority.Items.Add( tmp );
            }

            comboBoxMilestone.Items.Clear();
            foreach( string tmp in AllMilestoneNames )
            {
                comboBoxMilestone.Items.Add( tmp );
            }

            comboBoxComponent.Items.Clear();
            foreach( string tmp in AllComponentNames )
            {
                comboBoxComponent.Items.Add( tmp );
            }

            comboBoxVersion.Items.Clear();
            foreach( string tmp in AllVersionNames )
            {
                comboBoxVersion.Items.Add( tmp );
            }

            comboBoxSeverity.Items.Clear();
            foreach( string tmp in AllSeverityNames )
            {
                comboBoxSeverity.Items.Add( tmp );
            }

            // A second Initialize (create and next) lays the custom fields out anew in place of
            // the ones already there, so the form grows only for rows it did not have.
            int laidOutFields = CustomField.Count;
            foreach( TicketCustomField old in CustomField )
            {
                tabPageTicketBaseInfo.Controls.Remove( old.Caption );
                tabPageTicketBaseInfo.Controls.Remove( old.ValueControl );
            }
            CustomField.Clear();

            // Defaults are applied after the combo lists are filled, because SetDefaultValue looks
            // each value up by its index in the list.
            foreach( XmlRpcStruct field in TicketFields )
            {
                string name = field["name"].ToString();
                if( name == "type" )
                {
                    SetDefaultValue( field, ref comboBoxType );
                }
                else if( name == "milestone" )
                {
                    SetDefaultValue( field, ref comboBoxMilestone );
                }
                else if( name == "component" )
                {
                    SetDefaultValue( field, ref comboBoxComponent );

                    // The owner box takes the owner of the default component. Selecting the
                    // component above may also set it through
                    // comboBoxComponent_SelectedIndexChanged.
                    SetOwner( field["value"].ToString() );
                }
                else if( name == "version" )
                {
                    SetDefaultValue( field, ref comboBoxVersion );
                }
                else if( name == "severity" )
                {
                    SetDefaultValue( field, ref comboBoxSeverity );
                }
                else if( name == "priority" )
                {
                    SetDefaultValue( field, ref comboBoxPriority );
                }

                // カスタムフィールド
                if( field.Contains( "custom" ) )
                {
                    int rowHeight = 25;
                    // Custom fields fill a two-column grid in the order they arrive. An even count
                    // goes to the left column and an odd count to the right, and each pair moves
                    // down by rowHeight. For example, the third field (Count 2) gets col 0 and row
                    // 25, so its caption lands at (4, 428) and its value at (105, 425).
                    int col = (CustomField.Count & 0x01) == 0 ? 0 : 1;
                    int row = (CustomField.Count / 2) * rowHeight;

                    TicketCustomField custom = new TicketCustomField( new XmlRpcAttributes( field ) );
                    CustomField.Add( custom );

                    // captionLocations and valueLocations hold one origin per column. Their X
                    // values line up with the built-in labels and combo boxes above them.
                    custom.Caption.Location   = new Point( captionLocations[col].X , captionLocations[col].Y + row );
                    custom.ValueControl.Location = new Point( valueLocations[col].X , valueLocations[col].Y + row );

                    tabPageTicketBaseInfo.Controls.Add( custom.Caption );
                    tabPageTicketBaseInfo.Controls.Add( custom.ValueControl );

                    // For example, with three custom fields on the first call (laidOutFields 0),
                    // the counts after each Add are 1, 2 and 3. The first and third land in column
                    // 0, so the form grows by 50. On a second call laidOutFields is 3, so the same
                    // three fields add no height.
                    if( col == 0 && CustomField.Count > laidOutFields )
                    {
                        this.Height               += rowHeight;
                        tabControlTicketInformation.Height += rowHeight;
                        buttonCreateNext.Top      += rowHeight;
                        buttonCreate.Top          += rowHeight;
                        buttonCancel.Top          += rowHeight;
                    }

                }
            }
        }

        /// <summary>
        /// Copies the loaded ticket into the controls. It runs after Initialize, because the combo
        /// boxes and CustomField must already hold their items. A value missing from a list leaves
        /// that box on its default.
        /// </summary>
        private void UpdateEditTicket()
        {
            Text = ProjectName + " : チケットの編集 : #" + NewTicket.ID.ToString() + " (" + NewTicket.Summary + ")";

            if( !string.IsNullOrEmpty( NewTicket.Type ) )
            {
                var itemIndex = comboBoxType.Items.IndexOf( NewTicket.Type );
                if( itemIndex != -1 )
                {
                    comboBoxType.SelectedIndex = itemIndex;
                }
            }
            if( !string.IsNullOrEmpty( NewTicket.Milestone ) )
            {
                var itemIndex = comboBoxMilestone.Items.IndexOf( NewTicket.Milestone );
                if( itemIndex != -1 )
                {
                    comboBoxMilestone.SelectedIndex = itemIndex;
                }
            }

            if( !string.IsNullOrEmpty( NewTicket.Component ) )
            {
                var itemIndex = comboBoxComponent.Items.IndexOf( NewTicket.Component );
                if( itemIndex != -1 )
                {
                    comboBoxComponent.SelectedIndex = itemIndex;
                }
            }
            if( !string.IsNullOrEmpty( NewTicket.Version ) )
            {
                var itemIndex = comboBoxVersion.Items.IndexOf( NewTicket.Version );
                if( itemIndex != -1 )
                {
                    comboBoxVersion.SelectedIndex = itemIndex;
                }
            }
            if( !string.IsNullOrEmpty( NewTicket.Priority ) )
            {
                var itemIndex = comboBoxPriority.Items.IndexOf( NewTicket.Priority );
                if( itemIndex != -1 )
                {
                    comboBoxPriority.SelectedIndex = itemIndex;
                }
            }

            textBoxSummary.Text     = NewTicket.Summary;
            // The multiline TextBox needs \r\n to show line breaks, while CreateTicket converts
            // back to \n when saving.
            textBoxDescription.Text = NewTicket.Description.Replace( "\n" , "\r\n");
            textBoxKeyword.Text     = NewTicket.Keywords;
            textBoxCC.Text          = NewTicket.Cc;
            textBoxReporter.Text    = NewTicket.Reporter;
            // The owner is set after the component is selected, so the ticket's own owner replaces
            // the one the component selection filled in.
            textBoxOwner.Text       = NewTicket.Owner;

            // カスタムフィールド
            foreach( TicketCustomField custom in CustomField )
            {
                // Only non-empty values replace the default that each custom control was created
                // with.
                string value = NewTicket.GetField<string>( custom.Name );
                if( !string.IsNullOrEmpty(value) )
                {
                    custom.Value = value;
                }
            }
        }


        /// <summary>
        /// Groups the change-log entries by their Modified timestamp, one ListView group per
        /// distinct timestamp text. Field changes become rows, and comments go to Comments.
        /// </summary>
        private void UpdateChangeLog()
        {
            labelCreateDate.Text = NewTicket.CreateTime.ToString();
            labelLastModify.Text = NewTicket.ModifiedTime.ToString();

            foreach( TicketChangeLog log in ChangeLogs )
            {
                ListViewGroup group = new ListViewGroup( log.Modified.ToString() );

                int index = 0;
                // Linear search by header text. For example, if two entries share a timestamp, the
                // first adds the group at index 0 and the second finds it at index 0 and reuses
                // it.
                for( index = 0; index < listViewChangeLog.Groups.Count; index++ )
                {
                    if( listViewChangeLog.Groups[index].Header == group.Header )
                    {
                        break;
                    }
                }

                // The loop ran past every group without a match, so a new one is added. Groups.Add
                // returns its index, which becomes the key for rows and comments.
                if( index == listViewChangeLog.Groups.Count )
                {
                    index = listViewChangeLog.Groups.Add( group );
                }

                // comment
                if( log.Name == "comment" )
                {
                    // A comment is not listed as a row. It is stored under the index of its
                    // timestamp group, after any comment already in that group, and
                    // listViewChangeLog_SelectedIndexChanged looks it up by that same group index.
                    Comments[index] = Comments.ContainsKey( index ) ? Comments[index] + "\n" + log.After : log.After;
                }
                else
                {
                    ListViewItem item = new ListViewItem( log.Name );
                    item.SubItems.Add( log.Before );
                    item.SubItems.Add( log.After );

                    item.Group = listViewChangeLog.Groups[index];

                    listViewChangeLog.Items.Add( item );
                }
            }

            // Group
            foreach( ListViewGroup group in listViewChangeLog.Groups )
            {
                // no Item
                if( group.Items.Count == 0 )
                {
                    // A group that only had comments would have no rows and so could not be
                    // selected. This placeholder row lets its comment be shown.
                    ListViewItem item = new ListViewItem( "コメントのみ" );
                    item.Group = group;

                    listViewChangeLog.Items.Add( item );
                }
            }
        }


        /// <summary>
        /// Validates the summary, copies every control into NewTicket, then creates or updates the
        /// ticket. Any exception, including the empty-summary one, goes to the calling button
        /// handler, which shows its message.
        /// </summary>
        private void CreateTicket()
        {
            string summary = textBoxSummary.Text;
            if( string.IsNullOrEmpty( summary ) )
            {
                throw new Exception( "概要を入力してください" );
            }

            if( NewTicket == null )
            {
                NewTicket = new Ticket();
            }

            NewTicket.Summary     = summary;
            // The \r\n line breaks from the TextBox are stored as \n, the reverse of
            // UpdateEditTicket.
            NewTicket.Description = textBoxDescription.Text.Replace( "\r\n", "\n" );
            NewTicket.Reporter    = textBoxReporter.Text;
            NewTicket.Owner       = textBoxOwner.Text;
            NewTicket.Type        = comboBoxType.Text;
            NewTicket.Priority    = comboBoxPriority.Text;
            NewTicket.Milestone   = comboBoxMilestone.Text;
            NewTicket.Component   = comboBoxComponent.Text;
            NewTicket.Version     = comboBoxVersion.Text;
            NewTicket.Keywords    = textBoxKeyword.Text;
            NewTicket.Cc          = textBoxCC.Text;




            // カスタムフィールド
            foreach( TicketCustomField custom in CustomField )
            {
                NewTicket.SetCustomField<string>( custom.Name , custom.Value );
            }

            // The ID shown after Create is read from NewTicket once Create has returned.
            if( IsCreate )
            {
                NewTicket.Create();
                MessageBox.Show( "チケットが作成されました\nID : " + NewTicket.ID,
                         "チケットの作成",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Information );
            }
            else
            {
                // The string passed here is the fixed change comment sent with every edit made
                // from this form.
                NewTicket.Update( "Update from TaskTrayTrac" );
                MessageBox.Show( "チケットが更新されました\nID : " + NewTicket.ID,
                         "チケットの更新",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Information );
            }

        }


        /// <summary>
        /// The dialog closes with OK only after CreateTicket returns. On any exception it stays
        /// open with the inputs unchanged.
        /// </summary>
        private void buttonCreate_Click( object sender, EventArgs e )
        {
            try
            {
                CreateTicket();

                DialogResult = DialogResult.OK;
                Close();
            }
            catch( Exception ex )
            {
                MessageBox.Show( ex.Message,
                                 "チケット作成/編集",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error );
            }
        }

        private void buttonCreateNext_Click( object sender, EventArgs e )
        {
            try
            {
                CreateTicket();

                // After a successful save, the fields are reset so the next ticket can be entered
                // without closing the dialog, and it is created from a Ticket of its own.
                NewTicket = new Ticket();
                // Initialize clears the text boxes, refills the lists and lays out the custom
                // fields again from the data already loaded, without fetching from the server
                // again.
                Initialize();
            }
            catch( Exception ex )
            {
                MessageBox.Show( ex.Message,
                                 "チケット作成/編集",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error );
            }
        }
        private void buttonCancel_Click( object sender, EventArgs e )
        {
        }

        private void comboBoxComponent_SelectedIndexChanged( object sender, EventArgs e )
        {
            // SelectedItem is null when nothing is selected, and SetOwner ignores null or empty
            // names.
            SetOwner( comboBoxComponent.SelectedItem as string );

        }

        /// <summary>
        /// A default that is not in the list gives IndexOf -1, and setting SelectedIndex to -1
        /// leaves nothing selected. An empty default keeps the current selection.
        /// </summary>
        private void SetDefaultValue( XmlRpcStruct field, ref ComboBox combo )
        {
            string value = field["value"].ToString();
            if( !string.IsNullOrEmpty( value ) )
            {
                combo.SelectedIndex = combo.Items.IndexOf( value );
            }
        }

        /// <summary>
        /// Fills the owner box from the Owner of a Component built from the given name. A null or
        /// empty name changes nothing.
        /// </summary>
        private void SetOwner( string componentName )
        {
            if( !string.IsNullOrEmpty( componentName ) )
            {
                var component       = new Component( componentName );
                textBoxOwner.Text   = component.Owner;
            }
        }
    

        private void tabControlDescription_SelectedIndexChanged( object sender, EventArgs e )
        {
            TabControl tab = sender as TabControl;
            if( tab != null )
            {
                // Index 1 is the preview tab. The HTML is rendered each time that tab is opened,
                // so it always matches the current text.
                if( tab.SelectedIndex == 1 )
                {
                    webBrowserPreview.DocumentText = Wiki.WikiToHtml( textBoxDescription.Text.Replace( "\r\n" , "\n" ) );
                }
            }
        }


        private void FormTicket_Shown( object sender, EventArgs e )
        {
            // A new ticket has no history, so the history tab is removed before the form is first
            // shown.
            if( IsCreate )
            {
                tabControlTicketInformation.Controls.Remove( tabPageTicketModifyInfo );
            }

            // The form stays disabled until backgroundWorker_RunWorkerCompleted sets Enabled back
            // to true, so nothing can be entered while the lists are still empty.
            Enabled = false;
            backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_DoWork( object sender, System.ComponentModel.DoWorkEventArgs e )
        {
            try
            {
                // This runs off the UI thread, so it only stores results in fields. All control
                // updates wait for RunWorkerCompleted, which shows the error if any call throws.
                TicketFields            = Ticket.GetTicketFields();
                AllTicketTypeNames      = TracNameAndValueField<ITicketType>.GetAll();
                AllPriorityNames        = TracNameAndValueField<IPriority>.GetAll();
                AllMilestoneNames       = Milestone.GetAll();
                AllComponentNames       = Component.GetAll();
                AllVersionNames         = Version.GetAll();
                AllSeverityNames        = TracNameAndValueField<ISeverity>.GetAll();
                
                if( !IsCreate )
                {
                    ChangeLogs              = NewTicket.ChangeLog();
                }
            }
            catch( Exception ex )
            {
                // The exception is passed to RunWorkerCompleted through e.Result, where it is
                // thrown again so the UI thread can report it.
                e.Result = ex;
            }
        }

        private void backgroundWorker_RunWorkerCompleted( object sender, System.ComponentModel.RunWorkerCompletedEventArgs e )
        {
            try
            {
                if( e.Result is Exception )
                {
                    throw ( Exception ) e.Result;
                }
                // Runs only when every fetch in DoWork succeeded. If any failed, the form is
                // enabled again with its lists empty.
                Initialize();

                if( !IsCreate )
                {
                    UpdateEditTicket();
                    UpdateChangeLog();
                }
            }
            catch( Exception ex )
            {
                MessageBox.Show( ex.Message,
                                 "チケット作成/編集",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error );
            }
            finally
            {
                // Runs on both success and failure, so the dialog never stays disabled.
                Enabled = true;
            }
        }

        private void listViewChangeLog_SelectedIndexChanged( object sender, EventArgs e )
        {
            if( listViewChangeLog.SelectedItems.Count != 0 )
            {
                // The group index is the key that UpdateChangeLog used in Comments; a group without
                // a comment shows none. The text is converted back to \r\n because the multiline
                // TextBox needs it to show line breaks.
                int index = listViewChangeLog.Groups.IndexOf( listViewChangeLog.SelectedItems[0].Group );
                string comment;
                // A selected item whose group is no longer in the list gives -1, and the comment
                // box keeps its previous text.
                if( index != -1 )
                {
                    textBoxComment.Text = Comments.TryGetValue( index, out comment ) ? comment.Replace("\n", "\r\n") : "";
                }
            }
        }

    }
}
