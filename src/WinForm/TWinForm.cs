using System;
using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml;

namespace WinForm
{
	public partial class TWinForm : Form
	{
		private const string RegistryPath = "Software\\Gdow2007\\";
		// The key of the stored Pass value's cipher; reading and storing must agree.
		private const string PassKey = "dowdow";
		internal Form messboite, messbar, toolbar, lepanneau;
		internal RichTextBox rich;
		internal TextBox input_field;
		internal LinkLabel lab;
		private const string Atom = "http://purl.org/atom/ns#";
		private XmlNodeList entries;

		private void richbox(string texte)
		{
			WinForm.Units.WinForm.downloading = true;
			Graphics graphics = CreateGraphics();
			Font measureFont = new Font(WinForm.Units.WinForm.SetFont().Name, 10f);
			// Wraps the measurement at 60% of the working-area width. On a 1920 px wide area the
			// text wraps at 1152 px, and the box is one pixel wider than the measured width.
			SizeF size = graphics.MeasureString(texte, measureFont, (int)Math.Round(SystemInformation.WorkingArea.Width * 0.6));
			graphics.Dispose();
			measureFont.Dispose();

			messboite = new Form();
			messboite.FormBorderStyle = FormBorderStyle.FixedDialog;
			messboite.MaximizeBox = false;
			messboite.MinimizeBox = false;
			messboite.ShowInTaskbar = false;

			rich = new RichTextBox();
			rich.Parent = messboite;
			rich.Font = new Font(WinForm.Units.WinForm.SetFont().Name, 10f);
			rich.Text = texte;
			rich.Width = (int)Math.Round(size.Width) + 1;
			// Caps the box at 90% of the working-area height, e.g. 936 px on a 1040 px area.
			// Shorter text gets 40 px of slack instead.
			if (size.Height > SystemInformation.WorkingArea.Height * 0.9)
			{
				rich.Height = (int)Math.Round(SystemInformation.WorkingArea.Height * 0.9);
			}
			else
			{
				rich.Height = (int)Math.Round(size.Height) + 40;
			}
			rich.Left = 10;
			rich.Top = 10;
			rich.BorderStyle = BorderStyle.None;
			rich.BackColor = SystemColors.Control;
			rich.LinkClicked += new LinkClickedEventHandler(LinkClicked);

			messboite.Width = rich.Width + 20;
			messboite.Height = rich.Height + 95;

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.Parent = messboite;
			okButton.Height = 25;
			// Both buttons get half the form width minus 40. For a 600 px form that is 260 px
			// each: OK at x 20 and Reply at x 320, ending 20 px from the edge.
			okButton.Width = messboite.Width / 2 - 40;
			okButton.TextAlign = ContentAlignment.MiddleCenter;
			okButton.Left = 20;
			okButton.Top = messboite.Height - 70;
			okButton.Click += new EventHandler(messboite_dispose);
			// Closing with OK or with the window frame both run messboite_dispose, so the
			// downloading flag is cleared either way.
			messboite.Closed += new EventHandler(messboite_dispose);
			messboite.AcceptButton = okButton;

			Button replyButton = new Button();
			replyButton.Text = "Open (Reply) in Default Browser";
			replyButton.Parent = messboite;
			replyButton.Height = okButton.Height;
			replyButton.Width = okButton.Width;
			replyButton.TextAlign = ContentAlignment.MiddleCenter;
			replyButton.Left = okButton.Left + okButton.Width + 40;
			replyButton.Top = messboite.Height - 70;
			replyButton.Click += new EventHandler(default_reply);

			SystemSounds.Beep.Play();
			messboite.Show();
			Rectangle workingArea = SystemInformation.WorkingArea;
			messboite.SetDesktopLocation(workingArea.Width / 2 - messboite.Width / 2, workingArea.Height / 2 - messboite.Height / 2);
		}

		private void messbox(string texte, bool input)
		{
			WinForm.Units.WinForm.downloading = true;
			messboite = new Form();
			messboite.FormBorderStyle = FormBorderStyle.FixedDialog;
			messboite.MaximizeBox = false;
			messboite.MinimizeBox = false;
			messboite.ShowInTaskbar = false;
			messboite.Width = 500;
			messboite.Height = 150;

			Label label = new Label();
			label.Parent = messboite;
			label.SetBounds(10, 10, 470, 30);
			label.Text = texte;

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.Parent = messboite;
			okButton.SetBounds(200, 75, 100, 25);
			if (input)
			{
				input_field = new TextBox();
				input_field.Parent = messboite;
				input_field.SetBounds(10, 45, 470, 20);
				messboite.ActiveControl = input_field;
				okButton.Click += new EventHandler(Change_Domain);
			}
			else
			{
				okButton.Click += new EventHandler(messboite_dispose);
			}
			messboite.Closed += new EventHandler(messboite_dispose);
			messboite.AcceptButton = okButton;

			messboite.Show();
			Rectangle workingArea = SystemInformation.WorkingArea;
			messboite.SetDesktopLocation(workingArea.Width / 2 - messboite.Width / 2, workingArea.Height / 2 - messboite.Height / 2);
		}

		private void messboite_dispose(object sender, EventArgs e)
		{
			WinForm.Units.WinForm.downloading = false;
			messboite.Dispose();
		}

		private static bool IsWebLink(string link)
		{
			if (link == null)
			{
				return false;
			}
			if (link.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			Uri uri;
			return Uri.TryCreate(link, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto);
		}

		private void lab_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;
			try
			{
				string link = e.Link.LinkData.ToString();
				if (IsWebLink(link))
				{
					Process.Start(link);
				}
			}
			catch (Exception)
			{
			}
		}

		private void LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				if (IsWebLink(e.LinkText))
				{
					Process.Start(e.LinkText);
				}
			}
			catch (Exception)
			{
			}
		}

		private void Change_Domain(object sender, EventArgs e)
		{
			WinForm.Units.WinForm.downloading = false;
			if (input_field.Text != "")
			{
				Registry.CurrentUser.CreateSubKey(RegistryPath).SetValue("Domain", input_field.Text);
				Label7.Text = "@" + input_field.Text;
			}
			else
			{
				// DeleteValue throws when no Domain value is stored. The exception is ignored and
				// the label falls back to "@gmail.com".
				try
				{
					Registry.CurrentUser.CreateSubKey(RegistryPath).DeleteValue("Domain");
				}
				catch (Exception)
				{
				}
				Label7.Text = "@gmail.com";
			}
			messboite.Dispose();
		}

		private void default_reply(object sender, EventArgs e)
		{
			// Closes the pop-up before launching the browser, so a failed launch still leaves it
			// closed.
			messboite_dispose(sender, e);
			try
			{
				// Strips every "?" from gmail_link, then appends the thread path and id_conv.
				Process.Start(WinForm.Units.WinForm.gmail_link.Replace("?", "") + "h/?v=c&th=" + WinForm.Units.WinForm.id_conv);
			}
			catch (Exception)
			{
			}
		}

		private void CheckBox4_CheckedChanged(object sender, EventArgs e)
		{
			Registry.CurrentUser.CreateSubKey(RegistryPath).SetValue("Check4", CheckBox4.Checked);
		}

		private void TextBox9_KeyPress(object sender, KeyPressEventArgs e)
		{
			char key = e.KeyChar;
			if (key != '\b')
			{
				if (key < '0' || key > '9')
				{
					e.Handled = true;
				}
			}
		}

		private void TextBox9_TextChanged(object sender, EventArgs e)
		{
			// Empty text is not saved, so clearing the box keeps the previously stored value.
			if (TextBox9.Text != "")
			{
				Registry.CurrentUser.CreateSubKey(RegistryPath).SetValue("BrowseLast", TextBox9.Text);
			}
		}

		private void Credentials_TextChanged(object sender, EventArgs e)
		{
			// Stores only the box that changed, so loading User at start does not overwrite the
			// stored Pass before it is read.
			if (sender == TextBox1)
			{
				Registry.CurrentUser.CreateSubKey(RegistryPath).SetValue("User", TextBox1.Text);
			}
			else
			{
				Registry.CurrentUser.CreateSubKey(RegistryPath).SetValue("Pass", WinForm.Units.WinForm.VigenereEncrypt(PassKey, TextBox2.Text));
			}
			Timer1.Enabled = TextBox1.Text != "" && TextBox2.Text != "";
		}

		private void Button12_Click(object sender, EventArgs e)
		{
			try
			{
				messboite.Dispose();
			}
			catch (Exception)
			{
			}
			messbox("Please Enter Full Domain's Name, e.g. \"mydomain.com\", Leave Blank = gmail.com", true);
		}

		private void CheckBox5_CheckedChanged(object sender, EventArgs e)
		{
			Registry.CurrentUser.CreateSubKey(RegistryPath).SetValue("Check5", CheckBox5.Checked);
		}

		private void messbar_up()
		{
			messbar = new Form();
			messbar.FormBorderStyle = toolbar.FormBorderStyle;
			messbar.TopMost = true;
			messbar.MinimumSize = new Size(1, 1);
			messbar.Width = toolbar.Width;
			messbar.BackColor = toolbar.BackColor;
			messbar.Opacity = toolbar.Opacity;
			messbar.ShowInTaskbar = false;
			messbar.Height = 0;
			messbar.Show();
			messbar.SetDesktopLocation(toolbar.DesktopLocation.X, toolbar.DesktopLocation.Y - 10);
			// Grows the bar 1 px every 20 ms while moving it up 1 px, so its bottom edge stays 10
			// px above the toolbar's top. A 30 px toolbar takes about 600 ms, and the calling
			// thread is blocked throughout.
			while (messbar.Height < toolbar.Height)
			{
				Thread.Sleep(20);
				messbar.Height = messbar.Height + 1;
				messbar.SetDesktopLocation(toolbar.DesktopLocation.X, messbar.DesktopLocation.Y - 1);
				messbar.Refresh();
			}
		}

		private void messbar_dn()
		{
			// Shrinks the bar to 5 px while moving it down, keeping the bottom edge fixed. It then
			// disposes the bar, so messbar_up must build a new one before the next use.
			while (messbar.Height > 5)
			{
				Thread.Sleep(20);
				messbar.Height = messbar.Height - 1;
				messbar.SetDesktopLocation(toolbar.DesktopLocation.X, messbar.DesktopLocation.Y + 1);
			}
			messbar.Hide();
			messbar.Dispose();
		}

		private void messbar_disp(string texte)
		{
			Label label = new Label();
			label.Parent = messbar;
			label.Font = WinForm.Units.WinForm.SetFont();
			label.ForeColor = WinForm.Units.WinForm.SetColor();
			label.AutoSize = true;
			label.Text = texte;
			label.Left = messbar.Width / 2 - label.Width / 2;
			SystemSounds.Beep.Play();
			// Paints the label before the 2 s sleep blocks message processing.
			messbar.Refresh();
			Application.DoEvents();
			Thread.Sleep(2000);
			messbar_dn();
		}

		private void Timer1_Tick(object sender, EventArgs e)
		{
			if (WinForm.Units.WinForm.downloading)
			{
				return;
			}
			if (Label7.Text == "@gmail.com")
			{
				WinForm.Units.WinForm.gmail_link = WinForm.Units.WinForm.gmail_server + "mail/?";
			}
			else
			{
				WinForm.Units.WinForm.gmail_link = WinForm.Units.WinForm.gmail_server + "a/" + Label7.Text.Substring(1) + "/?";
			}
			try
			{
				WebClient client = new WebClient();
				client.Credentials = new NetworkCredential(TextBox1.Text + Label7.Text, TextBox2.Text);
				XmlDocument feed = new XmlDocument();
				feed.LoadXml(client.DownloadString(WinForm.Units.WinForm.gmail_link.Replace("?", "") + "feed/atom"));
				entries = feed.GetElementsByTagName("entry", Atom);
				toolbar.Controls[0].Text = feed.DocumentElement["fullcount", Atom].InnerText + " unread";
				XmlElement mail = (XmlElement)entries[0];
				string thread = System.Web.HttpUtility.ParseQueryString(new Uri(mail["link", Atom].GetAttribute("href")).Query)["message_id"];
				if (thread != WinForm.Units.WinForm.id_conv)
				{
					WinForm.Units.WinForm.id_conv = thread;
					string name = mail["author", Atom]["name", Atom].InnerText;
					string title = mail["title", Atom].InnerText;
					messbar_up();
					messbar_disp(name + ": " + title);
					richbox("From: " + name + " <" + mail["author", Atom]["email", Atom].InnerText + ">\nSubject: " + title + "\n\n" + mail["summary", Atom].InnerText);
				}
			}
			catch (Exception)
			{
			}
		}

		private void toolbar_up()
		{
			toolbar = new Form();
			toolbar.FormBorderStyle = FormBorderStyle.None;
			toolbar.TopMost = true;
			toolbar.ShowInTaskbar = false;
			toolbar.Size = new Size(200, 30);
			toolbar.BackColor = Color.FromArgb(32, 32, 48);
			toolbar.Opacity = Convert.ToDouble(TextBox4.Text) / 100;
			toolbar.Click += new EventHandler(panneau_up);

			Label label = new Label();
			label.Parent = toolbar;
			label.Font = WinForm.Units.WinForm.SetFont();
			label.ForeColor = WinForm.Units.WinForm.SetColor();
			label.SetBounds(10, 7, 180, 20);
			label.Click += new EventHandler(panneau_up);

			toolbar.Show();
			Rectangle workingArea = SystemInformation.WorkingArea;
			toolbar.SetDesktopLocation(workingArea.Right - toolbar.Width, workingArea.Bottom - toolbar.Height);
		}

		private void panneau_up(object sender, EventArgs e)
		{
			lepanneau = new Form();
			lepanneau.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			lepanneau.ShowInTaskbar = false;
			lepanneau.TopMost = true;
			lepanneau.Deactivate += new EventHandler(panneau_top);

			lab = new LinkLabel();
			lab.Parent = lepanneau;
			lab.AutoSize = true;
			lab.Left = 10;
			lab.Top = 10;
			lab.LinkClicked += new LinkLabelLinkClickedEventHandler(lab_LinkClicked);
			if (entries != null)
			{
				foreach (XmlElement mail in entries)
				{
					lab.Text += mail["title", Atom].InnerText + "\n";
				}
				lab.Links.Clear();
				int start = 0;
				foreach (XmlElement mail in entries)
				{
					int length = mail["title", Atom].InnerText.Length;
					lab.Links.Add(start, length, mail["link", Atom].GetAttribute("href"));
					start += length + 1;
				}
			}
			lepanneau.ClientSize = new Size(Math.Max(lab.Width, 180) + 20, lab.Height + 20);

			lepanneau.Show();
			lepanneau.SetDesktopLocation(toolbar.DesktopLocation.X + toolbar.Width - lepanneau.Width, toolbar.DesktopLocation.Y - lepanneau.Height);
		}

		private void panneau_top(object sender, EventArgs e)
		{
			lepanneau.TopMost = true;
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		public TWinForm()
		{
			InitializeComponent();
			WindowState = FormWindowState.Minimized;
			Hide();
			Height = 635;
			try
			{
				// A missing value makes GetValue return null, so ToString throws and the catch
				// supplies the default. CreateSubKey creates the key if it is absent.
				TextBox3.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Switch").ToString();
			}
			catch (Exception)
			{
				TextBox3.Text = "5";
			}
			try
			{
				TextBox4.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Opacity").ToString();
			}
			catch (Exception)
			{
				TextBox4.Text = "80";
			}
			try
			{
				TextBox1.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("User").ToString();
			}
			catch (Exception)
			{
				TextBox1.Text = "";
			}
			try
			{
				TextBox9.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("BrowseLast").ToString();
			}
			catch (Exception)
			{
				TextBox9.Text = "";
			}
			try
			{
				// Any decryption or read failure yields an empty password, which triggers the
				// prompt below.
				TextBox2.Text = WinForm.Units.WinForm.VigenereDecrypt(PassKey, Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Pass").ToString());
			}
			catch (Exception)
			{
				TextBox2.Text = "";
			}
			try
			{
				// Convert.ToBoolean returns false for a missing (null) value, which leaves the box
				// unchecked.
				CheckBox1.Checked = Convert.ToBoolean(Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Check1"));
			}
			catch (Exception)
			{
			}
			try
			{
				CheckBox2.Checked = Convert.ToBoolean(Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Check2"));
			}
			catch (Exception)
			{
			}
			try
			{
				TextBox6.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Sound").ToString();
			}
			catch (Exception)
			{
			}
			try
			{
				CheckBox3.Checked = Convert.ToBoolean(Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Check3"));
			}
			catch (Exception)
			{
			}
			try
			{
				CheckBox4.Checked = Convert.ToBoolean(Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Check4"));
			}
			catch (Exception)
			{
			}
			try
			{
				// Applies Check5 only when the stored text is exactly "True" or "False". Any other
				// value keeps the designer state.
				if (Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Check5").ToString() == "True" || Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Check5").ToString() == "False")
				{
					CheckBox5.Checked = Convert.ToBoolean(Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Check5"));
				}
			}
			catch (Exception)
			{
			}
			try
			{
				TextBox5.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Interval").ToString();
			}
			catch (Exception)
			{
				TextBox5.Text = "5";
			}
			try
			{
				TextBox7.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Animation").ToString();
			}
			catch (Exception)
			{
			}
			try
			{
				TextBox8.Text = Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Application").ToString();
			}
			catch (Exception)
			{
			}
			try
			{
				Label7.Text = "@" + Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Domain").ToString();
			}
			catch (Exception)
			{
			}
			try
			{
				if (Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Option").ToString() == "1")
				{
					RadioButton2.Checked = true;
				}
				if (Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Option").ToString() == "2")
				{
					RadioButton3.Checked = true;
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Option2").ToString() == "1")
				{
					RadioButton5.Checked = true;
				}
				if (Registry.CurrentUser.CreateSubKey(RegistryPath).GetValue("Option2").ToString() == "2")
				{
					RadioButton6.Checked = true;
				}
			}
			catch (Exception)
			{
			}
			// Without both credentials, polling stops and the window is shown so they can be
			// entered.
			if (TextBox1.Text == "" || TextBox2.Text == "")
			{
				Timer1.Stop();
				MessageBox.Show("Please, Enter Username and/or Password !", "Gdow");
				WindowState = FormWindowState.Normal;
				Show();
			}
			Timer1.Interval = Convert.ToInt32(TextBox5.Text) * 60000;
			toolbar_up();
		}
	}
}
