namespace BRIRIBEX.Trac.Forms
{
    partial class FormTicket
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSummary = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxReporter = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxMilestone = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxComponent = new System.Windows.Forms.ComboBox();
            this.comboBoxVersion = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxSeverity = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxKeyword = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxCC = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxOwner = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBoxPriority = new System.Windows.Forms.ComboBox();
            this.buttonCreateNext = new System.Windows.Forms.Button();
            this.tabControlDescription = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.webBrowserPreview = new System.Windows.Forms.WebBrowser();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tabControlTicketInformation = new System.Windows.Forms.TabControl();
            this.tabPageTicketBaseInfo = new System.Windows.Forms.TabPage();
            this.tabPageTicketModifyInfo = new System.Windows.Forms.TabPage();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.listViewChangeLog = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.labelLastModify = new System.Windows.Forms.Label();
            this.labelCreateDate = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tabControlDescription.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControlTicketInformation.SuspendLayout();
            this.tabPageTicketBaseInfo.SuspendLayout();
            this.tabPageTicketModifyInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 64 , 13 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 35 , 12 );
            this.label1.TabIndex = 0;
            this.label1.Text = "概要：";
            // 
            // textBoxSummary
            // 
            this.textBoxSummary.Location = new System.Drawing.Point( 105 , 10 );
            this.textBoxSummary.Name = "textBoxSummary";
            this.textBoxSummary.Size = new System.Drawing.Size( 435 , 19 );
            this.textBoxSummary.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 52 , 40 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 47 , 12 );
            this.label2.TabIndex = 2;
            this.label2.Text = "報告者：";
            // 
            // textBoxReporter
            // 
            this.textBoxReporter.Location = new System.Drawing.Point( 105 , 37 );
            this.textBoxReporter.Name = "textBoxReporter";
            this.textBoxReporter.Size = new System.Drawing.Size( 435 , 19 );
            this.textBoxReporter.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 64 , 87 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 35 , 12 );
            this.label3.TabIndex = 6;
            this.label3.Text = "説明：";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AcceptsReturn = true;
            this.textBoxDescription.Location = new System.Drawing.Point( 3 , 6 );
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size( 418 , 171 );
            this.textBoxDescription.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 64 , 303 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 35 , 12 );
            this.label4.TabIndex = 8;
            this.label4.Text = "分類：";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point( 105 , 300 );
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size( 161 , 20 );
            this.comboBoxType.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 24 , 328 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 75 , 12 );
            this.label5.TabIndex = 10;
            this.label5.Text = "マイルストーン：";
            // 
            // comboBoxMilestone
            // 
            this.comboBoxMilestone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMilestone.FormattingEnabled = true;
            this.comboBoxMilestone.Location = new System.Drawing.Point( 105 , 325 );
            this.comboBoxMilestone.Name = "comboBoxMilestone";
            this.comboBoxMilestone.Size = new System.Drawing.Size( 161 , 20 );
            this.comboBoxMilestone.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 298 , 328 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 75 , 12 );
            this.label6.TabIndex = 12;
            this.label6.Text = "コンポーネント：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 43 , 353 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 56 , 12 );
            this.label7.TabIndex = 14;
            this.label7.Text = "バージョン：";
            // 
            // comboBoxComponent
            // 
            this.comboBoxComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxComponent.FormattingEnabled = true;
            this.comboBoxComponent.Location = new System.Drawing.Point( 379 , 325 );
            this.comboBoxComponent.Name = "comboBoxComponent";
            this.comboBoxComponent.Size = new System.Drawing.Size( 161 , 20 );
            this.comboBoxComponent.TabIndex = 13;
            this.comboBoxComponent.SelectedIndexChanged += new System.EventHandler( this.comboBoxComponent_SelectedIndexChanged );
            // 
            // comboBoxVersion
            // 
            this.comboBoxVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVersion.FormattingEnabled = true;
            this.comboBoxVersion.Location = new System.Drawing.Point( 105 , 350 );
            this.comboBoxVersion.Name = "comboBoxVersion";
            this.comboBoxVersion.Size = new System.Drawing.Size( 161 , 20 );
            this.comboBoxVersion.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 326 , 353 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 47 , 12 );
            this.label8.TabIndex = 16;
            this.label8.Text = "重要度：";
            // 
            // comboBoxSeverity
            // 
            this.comboBoxSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeverity.FormattingEnabled = true;
            this.comboBoxSeverity.Location = new System.Drawing.Point( 379 , 350 );
            this.comboBoxSeverity.Name = "comboBoxSeverity";
            this.comboBoxSeverity.Size = new System.Drawing.Size( 161 , 20 );
            this.comboBoxSeverity.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 40 , 378 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size( 59 , 12 );
            this.label9.TabIndex = 18;
            this.label9.Text = "キーワード：";
            // 
            // textBoxKeyword
            // 
            this.textBoxKeyword.Location = new System.Drawing.Point( 105 , 375 );
            this.textBoxKeyword.Name = "textBoxKeyword";
            this.textBoxKeyword.Size = new System.Drawing.Size( 161 , 19 );
            this.textBoxKeyword.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 326 , 378 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 47 , 12 );
            this.label10.TabIndex = 20;
            this.label10.Text = "関係者：";
            // 
            // textBoxCC
            // 
            this.textBoxCC.Location = new System.Drawing.Point( 379 , 375 );
            this.textBoxCC.Name = "textBoxCC";
            this.textBoxCC.Size = new System.Drawing.Size( 161 , 19 );
            this.textBoxCC.TabIndex = 21;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point( 52 , 65 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 47 , 12 );
            this.label14.TabIndex = 4;
            this.label14.Text = "担当者：";
            // 
            // textBoxOwner
            // 
            this.textBoxOwner.Location = new System.Drawing.Point( 105 , 62 );
            this.textBoxOwner.Name = "textBoxOwner";
            this.textBoxOwner.Size = new System.Drawing.Size( 435 , 19 );
            this.textBoxOwner.TabIndex = 5;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point( 463 , 457 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 116 , 23 );
            this.buttonCancel.TabIndex = 29;
            this.buttonCancel.Text = "キャンセル(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // buttonCreate
            // 
            this.buttonCreate.Location = new System.Drawing.Point( 339 , 457 );
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size( 116 , 23 );
            this.buttonCreate.TabIndex = 28;
            this.buttonCreate.Text = "作成(&S)";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler( this.buttonCreate_Click );
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point( 326 , 303 );
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size( 47 , 12 );
            this.label15.TabIndex = 10;
            this.label15.Text = "優先度：";
            // 
            // comboBoxPriority
            // 
            this.comboBoxPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriority.FormattingEnabled = true;
            this.comboBoxPriority.Location = new System.Drawing.Point( 379 , 300 );
            this.comboBoxPriority.Name = "comboBoxPriority";
            this.comboBoxPriority.Size = new System.Drawing.Size( 161 , 20 );
            this.comboBoxPriority.TabIndex = 11;
            // 
            // buttonCreateNext
            // 
            this.buttonCreateNext.Location = new System.Drawing.Point( 215 , 457 );
            this.buttonCreateNext.Name = "buttonCreateNext";
            this.buttonCreateNext.Size = new System.Drawing.Size( 116 , 23 );
            this.buttonCreateNext.TabIndex = 28;
            this.buttonCreateNext.Text = "作成して次へ(&N)";
            this.buttonCreateNext.UseVisualStyleBackColor = true;
            this.buttonCreateNext.Click += new System.EventHandler( this.buttonCreateNext_Click );
            // 
            // tabControlDescription
            // 
            this.tabControlDescription.Controls.Add( this.tabPage1 );
            this.tabControlDescription.Controls.Add( this.tabPage2 );
            this.tabControlDescription.Location = new System.Drawing.Point( 105 , 87 );
            this.tabControlDescription.Name = "tabControlDescription";
            this.tabControlDescription.SelectedIndex = 0;
            this.tabControlDescription.Size = new System.Drawing.Size( 435 , 208 );
            this.tabControlDescription.TabIndex = 30;
            this.tabControlDescription.SelectedIndexChanged += new System.EventHandler( this.tabControlDescription_SelectedIndexChanged );
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add( this.textBoxDescription );
            this.tabPage1.Location = new System.Drawing.Point( 4 , 21 );
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage1.Size = new System.Drawing.Size( 427 , 183 );
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "テキスト";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add( this.webBrowserPreview );
            this.tabPage2.Location = new System.Drawing.Point( 4 , 21 );
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage2.Size = new System.Drawing.Size( 427 , 183 );
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "プレビュー";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // webBrowserPreview
            // 
            this.webBrowserPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserPreview.Location = new System.Drawing.Point( 3 , 3 );
            this.webBrowserPreview.MinimumSize = new System.Drawing.Size( 20 , 20 );
            this.webBrowserPreview.Name = "webBrowserPreview";
            this.webBrowserPreview.Size = new System.Drawing.Size( 421 , 177 );
            this.webBrowserPreview.TabIndex = 0;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler( this.backgroundWorker_DoWork );
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( this.backgroundWorker_RunWorkerCompleted );
            // 
            // tabControlTicketInformation
            // 
            this.tabControlTicketInformation.Controls.Add( this.tabPageTicketBaseInfo );
            this.tabControlTicketInformation.Controls.Add( this.tabPageTicketModifyInfo );
            this.tabControlTicketInformation.Location = new System.Drawing.Point( 12 , 12 );
            this.tabControlTicketInformation.Name = "tabControlTicketInformation";
            this.tabControlTicketInformation.SelectedIndex = 0;
            this.tabControlTicketInformation.Size = new System.Drawing.Size( 571 , 439 );
            this.tabControlTicketInformation.TabIndex = 31;
            // 
            // tabPageTicketBaseInfo
            // 
            this.tabPageTicketBaseInfo.Controls.Add( this.label1 );
            this.tabPageTicketBaseInfo.Controls.Add( this.tabControlDescription );
            this.tabPageTicketBaseInfo.Controls.Add( this.textBoxSummary );
            this.tabPageTicketBaseInfo.Controls.Add( this.label2 );
            this.tabPageTicketBaseInfo.Controls.Add( this.textBoxReporter );
            this.tabPageTicketBaseInfo.Controls.Add( this.label14 );
            this.tabPageTicketBaseInfo.Controls.Add( this.textBoxCC );
            this.tabPageTicketBaseInfo.Controls.Add( this.textBoxOwner );
            this.tabPageTicketBaseInfo.Controls.Add( this.textBoxKeyword );
            this.tabPageTicketBaseInfo.Controls.Add( this.label3 );
            this.tabPageTicketBaseInfo.Controls.Add( this.comboBoxSeverity );
            this.tabPageTicketBaseInfo.Controls.Add( this.label4 );
            this.tabPageTicketBaseInfo.Controls.Add( this.comboBoxVersion );
            this.tabPageTicketBaseInfo.Controls.Add( this.label5 );
            this.tabPageTicketBaseInfo.Controls.Add( this.comboBoxComponent );
            this.tabPageTicketBaseInfo.Controls.Add( this.label6 );
            this.tabPageTicketBaseInfo.Controls.Add( this.comboBoxPriority );
            this.tabPageTicketBaseInfo.Controls.Add( this.label15 );
            this.tabPageTicketBaseInfo.Controls.Add( this.comboBoxMilestone );
            this.tabPageTicketBaseInfo.Controls.Add( this.label8 );
            this.tabPageTicketBaseInfo.Controls.Add( this.label10 );
            this.tabPageTicketBaseInfo.Controls.Add( this.label7 );
            this.tabPageTicketBaseInfo.Controls.Add( this.comboBoxType );
            this.tabPageTicketBaseInfo.Controls.Add( this.label9 );
            this.tabPageTicketBaseInfo.Location = new System.Drawing.Point( 4 , 21 );
            this.tabPageTicketBaseInfo.Name = "tabPageTicketBaseInfo";
            this.tabPageTicketBaseInfo.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPageTicketBaseInfo.Size = new System.Drawing.Size( 563 , 414 );
            this.tabPageTicketBaseInfo.TabIndex = 0;
            this.tabPageTicketBaseInfo.Text = "基本情報";
            this.tabPageTicketBaseInfo.UseVisualStyleBackColor = true;
            // 
            // tabPageTicketModifyInfo
            // 
            this.tabPageTicketModifyInfo.Controls.Add( this.textBoxComment );
            this.tabPageTicketModifyInfo.Controls.Add( this.listViewChangeLog );
            this.tabPageTicketModifyInfo.Controls.Add( this.labelLastModify );
            this.tabPageTicketModifyInfo.Controls.Add( this.labelCreateDate );
            this.tabPageTicketModifyInfo.Controls.Add( this.label13 );
            this.tabPageTicketModifyInfo.Controls.Add( this.label11 );
            this.tabPageTicketModifyInfo.Location = new System.Drawing.Point( 4 , 21 );
            this.tabPageTicketModifyInfo.Name = "tabPageTicketModifyInfo";
            this.tabPageTicketModifyInfo.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPageTicketModifyInfo.Size = new System.Drawing.Size( 563 , 414 );
            this.tabPageTicketModifyInfo.TabIndex = 1;
            this.tabPageTicketModifyInfo.Text = "更新履歴";
            this.tabPageTicketModifyInfo.UseVisualStyleBackColor = true;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point( 3 , 284 );
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.ReadOnly = true;
            this.textBoxComment.Size = new System.Drawing.Size( 557 , 124 );
            this.textBoxComment.TabIndex = 3;
            // 
            // listViewChangeLog
            // 
            this.listViewChangeLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewChangeLog.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2} );
            this.listViewChangeLog.FullRowSelect = true;
            this.listViewChangeLog.HideSelection = false;
            this.listViewChangeLog.Location = new System.Drawing.Point( 3 , 28 );
            this.listViewChangeLog.MultiSelect = false;
            this.listViewChangeLog.Name = "listViewChangeLog";
            this.listViewChangeLog.Size = new System.Drawing.Size( 557 , 250 );
            this.listViewChangeLog.TabIndex = 2;
            this.listViewChangeLog.UseCompatibleStateImageBehavior = false;
            this.listViewChangeLog.View = System.Windows.Forms.View.Details;
            this.listViewChangeLog.SelectedIndexChanged += new System.EventHandler( this.listViewChangeLog_SelectedIndexChanged );
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "変更前";
            this.columnHeader3.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "変更後";
            this.columnHeader2.Width = 200;
            // 
            // labelLastModify
            // 
            this.labelLastModify.AutoSize = true;
            this.labelLastModify.Location = new System.Drawing.Point( 361 , 8 );
            this.labelLastModify.Name = "labelLastModify";
            this.labelLastModify.Size = new System.Drawing.Size( 129 , 12 );
            this.labelLastModify.TabIndex = 1;
            this.labelLastModify.Text = "YYYY/MM/DD hh:mm:ss";
            // 
            // labelCreateDate
            // 
            this.labelCreateDate.AutoSize = true;
            this.labelCreateDate.Location = new System.Drawing.Point( 143 , 8 );
            this.labelCreateDate.Name = "labelCreateDate";
            this.labelCreateDate.Size = new System.Drawing.Size( 129 , 12 );
            this.labelCreateDate.TabIndex = 1;
            this.labelCreateDate.Text = "YYYY/MM/DD hh:mm:ss";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point( 290 , 8 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 65 , 12 );
            this.label13.TabIndex = 0;
            this.label13.Text = "最終更新日";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 72 , 8 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 65 , 12 );
            this.label11.TabIndex = 0;
            this.label11.Text = "作成年月日";
            // 
            // FormTicket
            // 
            this.AcceptButton = this.buttonCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size( 595 , 492 );
            this.Controls.Add( this.tabControlTicketInformation );
            this.Controls.Add( this.buttonCreateNext );
            this.Controls.Add( this.buttonCreate );
            this.Controls.Add( this.buttonCancel );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTicket";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "チケットの作成";
            this.Load += new System.EventHandler( this.FormTicket_Load );
            this.Shown += new System.EventHandler( this.FormTicket_Shown );
            this.tabControlDescription.ResumeLayout( false );
            this.tabPage1.ResumeLayout( false );
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout( false );
            this.tabControlTicketInformation.ResumeLayout( false );
            this.tabPageTicketBaseInfo.ResumeLayout( false );
            this.tabPageTicketBaseInfo.PerformLayout();
            this.tabPageTicketModifyInfo.ResumeLayout( false );
            this.tabPageTicketModifyInfo.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSummary;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxReporter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxMilestone;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxComponent;
        private System.Windows.Forms.ComboBox comboBoxVersion;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxSeverity;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxKeyword;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxCC;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxOwner;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonCreate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox comboBoxPriority;
        private System.Windows.Forms.Button buttonCreateNext;
        private System.Windows.Forms.TabControl tabControlDescription;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.WebBrowser webBrowserPreview;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.TabControl tabControlTicketInformation;
        private System.Windows.Forms.TabPage tabPageTicketBaseInfo;
        private System.Windows.Forms.TabPage tabPageTicketModifyInfo;
        private System.Windows.Forms.Label labelCreateDate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label labelLastModify;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ListView listViewChangeLog;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.TextBox textBoxComment;
    }
}
