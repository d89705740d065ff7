/*
 * A modal dialog gathers a Trac server URL, user name, password and project name, and yields a
 * TracAccount only after a connection check passes. The OK button closes the form with
 * DialogResult.OK, and FormTracLogin_FormClosing then checks the project name and calls
 * Trac.TryConnect. If either check fails, it cancels the close and shows the error. The connection
 * test button runs the same check without closing. Account stays null unless that OK path
 * succeeds, so callers read it only after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRIBEX.Trac.Forms
{
	public class FormTracLogin : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox userName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox password;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.TextBox serverUrl;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxProjectName;
		private System.Windows.Forms.Button buttonConnectTest;
		//--------------------------------------------------------------
		public FormTracLogin()
		{
			InitializeComponent();
			// Null means no account was confirmed, which is the result after Cancel or the close
			// box.
			this.Account = null;
		}
		//--------------------------------------------------------------
		public FormTracLogin( TracAccount Account ) : this()
		{
			// Prefilling the fields leaves Account null, so confirming the dialog always produces
			// a new TracAccount rather than changing the one passed in.
			this.serverUrl.Text = Account.Url;
			this.userName.Text = Account.UserName;
			this.password.Text = Account.Password;
			this.textBoxProjectName.Text = Account.ProjectName;
		}
		//--------------------------------------------------------------
		public TracAccount Account { get; private set; }
		//--------------------------------------------------------------
		private void TryConnect()
		{
			// Only URL, user and password reach the check; the project name is validated
			// separately in FormTracLogin_FormClosing.
			var ret = Trac.TryConnect(
				this.serverUrl.Text,
				this.userName.Text,
				this.password.Text );
			// Turning the false result into an exception lets both callers show the reason from a
			// single catch block.
			if( !ret )
			{
				throw new Exception( "接続できませんでした。設定を確認してください" );
			}
		}
		//--------------------------------------------------------------
		private void buttonCancel_Click( object sender, EventArgs e )
		{
			try
			{
				this.Close();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, "アカウント設定", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		//--------------------------------------------------------------
		private void buttonConnectTest_Click( object sender, EventArgs e )
		{
			try
			{
				this.TryConnect();
				MessageBox.Show(
					"接続できました",
					"接続テスト",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information );
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, "接続テスト", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		//--------------------------------------------------------------
		private void FormTracLogin_FormClosing( object sender, FormClosingEventArgs e )
		{
			// Only an OK close is validated; Cancel, Escape and the close box let the form close
			// without any check.
			if( this.DialogResult == DialogResult.OK )
			{
				try
				{
					// The empty project name is rejected before the network call, so that input
					// fails without contacting the server.
					if( String.IsNullOrEmpty( this.textBoxProjectName.Text ) )
					{
						throw new Exception( "プロジェクト名を入力してください" );
					}
					TryConnect();
					this.Account = new TracAccount(
						this.serverUrl.Text,
						this.userName.Text,
						this.password.Text,
						this.textBoxProjectName.Text );
				}
				catch( Exception ex )
				{
					// Cancelling the close keeps the dialog open with the entered values, so the
					// user can correct them and press OK again.
					e.Cancel = true;
					MessageBox.Show( ex.Message, "接続テスト", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}
		//--------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( this.components != null ) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}
		//--------------------------------------------------------------
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.userName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.password = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.serverUrl = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxProjectName = new System.Windows.Forms.TextBox();
			this.buttonConnectTest = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 37, 42 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 78, 12 );
			this.label1.TabIndex = 2;
			this.label1.Text = "サーバURL(&S)：";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 47, 67 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 69, 12 );
			this.label2.TabIndex = 4;
			this.label2.Text = "ユーザ名(&U)：";
			// 
			// userName
			// 
			this.userName.Location = new System.Drawing.Point( 122, 64 );
			this.userName.Name = "userName";
			this.userName.Size = new System.Drawing.Size( 109, 19 );
			this.userName.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 278, 67 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 73, 12 );
			this.label3.TabIndex = 6;
			this.label3.Text = "パスワード(&P)：";
			// 
			// password
			// 
			this.password.Location = new System.Drawing.Point( 357, 64 );
			this.password.Name = "password";
			this.password.PasswordChar = '*';
			this.password.Size = new System.Drawing.Size( 109, 19 );
			this.password.TabIndex = 7;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 280, 91 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 90, 23 );
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "キャンセル(&C)";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 184, 91 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 90, 23 );
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK(&O)";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// serverUrl
			// 
			this.serverUrl.Location = new System.Drawing.Point( 122, 39 );
			this.serverUrl.Name = "serverUrl";
			this.serverUrl.Size = new System.Drawing.Size( 344, 19 );
			this.serverUrl.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point( 14, 15 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 102, 12 );
			this.label4.TabIndex = 0;
			this.label4.Text = "プロジェクト名称(&N)：";
			// 
			// textBoxProjectName
			// 
			this.textBoxProjectName.Location = new System.Drawing.Point( 122, 12 );
			this.textBoxProjectName.Name = "textBoxProjectName";
			this.textBoxProjectName.Size = new System.Drawing.Size( 344, 19 );
			this.textBoxProjectName.TabIndex = 1;
			// 
			// buttonConnectTest
			// 
			this.buttonConnectTest.Location = new System.Drawing.Point( 376, 91 );
			this.buttonConnectTest.Name = "buttonConnectTest";
			this.buttonConnectTest.Size = new System.Drawing.Size( 90, 23 );
			this.buttonConnectTest.TabIndex = 10;
			this.buttonConnectTest.Text = "接続テスト(&T)";
			this.buttonConnectTest.UseVisualStyleBackColor = true;
			this.buttonConnectTest.Click += new System.EventHandler( this.buttonConnectTest_Click );
			// 
			// FormTracLogin
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 480, 126 );
			this.Controls.Add( this.buttonConnectTest );
			this.Controls.Add( this.textBoxProjectName );
			this.Controls.Add( this.serverUrl );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.password );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.userName );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.label4 );
			this.Controls.Add( this.label1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTracLogin";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ログイン情報入力";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FormTracLogin_FormClosing );
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
