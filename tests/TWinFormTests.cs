/*
 * Xunit tests that drive TWinForm through its controls and the registry. Every test first rewrites
 * the per-user settings key, then builds forms that load from it, changes controls, and checks the
 * stored values or a fresh form that reloads them. Shared static flags in WinForm.Units.WinForm
 * are reset with the key, because forms read and set them across tests. Polling tests fire the
 * timer by hand rather than waiting for it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using WinForm;
using Xunit;

public class TWinFormTests
{
	/// <summary>
	/// Gives each test a known start: an emptied key that holds only User and Pass, and cleared
	/// static flags.
	/// </summary>
	private static RegistryKey Settings(string user, string pass)
	{
		// The false argument lets this run when the key does not exist yet.
		Registry.CurrentUser.DeleteSubKeyTree("Software\\Gdow2007\\", false);
		RegistryKey key = Key();
		key.SetValue("User", user);
		key.SetValue("Pass", pass);
		WinForm.Units.WinForm.downloading = false;
		WinForm.Units.WinForm.id_conv = "";
		return key;
	}

	private static RegistryKey Key()
	{
		return Registry.CurrentUser.CreateSubKey("Software\\Gdow2007\\");
	}

	// Raises a control's event as its own protected OnX method does.
	private static void Raise(object target, string method, EventArgs e)
	{
		// Finds the instance method by name alone and passes the event args as its only argument,
		// so the control raises its handlers as it would for real input.
		target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
	}

	[Fact]
	public void StartReadsStoredSettings()
	{
		// "Zp!~" under the key "dowdow" is stored as "?`xc".
		RegistryKey key = Settings("alice", "?`xc");
		key.SetValue("Check4", "True");
		key.SetValue("Check5", "True");
		key.SetValue("BrowseLast", "7");
		// Option value 2 selects RadioButton3 in the first pair, and Option2 value 1 selects
		// RadioButton5 in the second, as the last assertion checks.
		key.SetValue("Option", "2");
		key.SetValue("Option2", "1");
		key.SetValue("Domain", "example.org");
		TWinForm form = new TWinForm();
		Assert.Equal("alice", form.TextBox1.Text);
		Assert.Equal("Zp!~", form.TextBox2.Text);
		Assert.True(form.CheckBox4.Checked && form.CheckBox5.Checked);
		Assert.Equal("7", form.TextBox9.Text);
		Assert.Equal("@example.org", form.Label7.Text);
		Assert.True(form.RadioButton3.Checked && form.RadioButton5.Checked);
	}

	[Fact]
	public void TypedCredentialsAreStoredAndStartPolling()
	{
		Settings("alice", "?`xc");
		TWinForm form = new TWinForm();
		// An empty password stops the timer, so each credential box turning non-empty or empty is
		// what switches polling.
		form.TextBox2.Text = "";
		Assert.False(form.Timer1.Enabled);
		form.TextBox1.Text = "bob";
		form.TextBox2.Text = "Zp!~ 9";
		Assert.True(form.Timer1.Enabled);
		Assert.Equal("bob", Key().GetValue("User"));
		// The password is stored in another form than typed, but a new form reads it back as
		// typed.
		Assert.NotEqual("Zp!~ 9", Key().GetValue("Pass"));
		Assert.Equal("Zp!~ 9", new TWinForm().TextBox2.Text);
		form.TextBox1.Text = "";
		Assert.False(form.Timer1.Enabled);
	}

	[Fact]
	public void DomainPromptSetsAndClearsTheDomain()
	{
		Settings("alice", "?`xc");
		TWinForm form = new TWinForm();
		form.Show();
		form.Button12.PerformClick();
		// The prompt raises the downloading flag, and accepting it clears the flag again.
		Assert.True(WinForm.Units.WinForm.downloading);
		form.input_field.Text = "example.org";
		form.messboite.AcceptButton.PerformClick();
		Assert.Equal("example.org", Key().GetValue("Domain"));
		Assert.Equal("@example.org", form.Label7.Text);
		Assert.False(WinForm.Units.WinForm.downloading);
		form.Button12.PerformClick();
		// Accepting the prompt a second time without new input removes Domain and restores the
		// default label.
		form.messboite.AcceptButton.PerformClick();
		Assert.Null(Key().GetValue("Domain"));
		Assert.Equal("@gmail.com", form.Label7.Text);
		Assert.False(WinForm.Units.WinForm.downloading);
	}

	[Fact]
	public void OptionsAreKeptAcrossARestart()
	{
		Settings("alice", "?`xc");
		TWinForm form = new TWinForm();
		form.CheckBox5.Checked = true;
		Assert.True(new TWinForm().CheckBox5.Checked);
		form.CheckBox5.Checked = false;
		Assert.False(new TWinForm().CheckBox5.Checked);
		// Only the letter is marked Handled, so letters are rejected while digits and backspace
		// reach the box.
		KeyPressEventArgs letter = new KeyPressEventArgs('a'), digit = new KeyPressEventArgs('7'), backspace = new KeyPressEventArgs('\b');
		Raise(form.TextBox9, "OnKeyPress", letter);
		Raise(form.TextBox9, "OnKeyPress", digit);
		Raise(form.TextBox9, "OnKeyPress", backspace);
		Assert.True(letter.Handled);
		Assert.False(digit.Handled || backspace.Handled);
		form.TextBox9.Text = "12";
		// An empty box leaves the stored value alone, so a reloaded form still shows 12.
		form.TextBox9.Text = "";
		Assert.Equal("12", new TWinForm().TextBox9.Text);
	}

	// The stand-in's account that .ci/run serves: alice@gmail.com, "secret" enciphered.
	private static TWinForm Checked(string domain)
	{
		// Seeds an account, optionally with a domain, and fires a single poll.
		RegistryKey key = Settings("alice", "XU[WUl");
		if (domain != null)
		{
			key.SetValue("Domain", domain);
		}
		TWinForm form = new TWinForm();
		Raise(form.Timer1, "OnTick", EventArgs.Empty);
		return form;
	}

	[Fact]
	public void TickAnnouncesTheNewestMailOnce()
	{
		TWinForm form = Checked(null);
		RichTextBox popup = form.rich;
		Assert.Equal("18f2a1c3b4d5e6f7", WinForm.Units.WinForm.id_conv);
		Assert.StartsWith("From: Bob Builder <bob@example.org>\nSubject: Lunch on Friday?\n\n", popup.Text);
		Assert.True(WinForm.Units.WinForm.downloading);
		Assert.Equal("2 unread", form.toolbar.Controls[0].Text);
		// While the popup is open, the flag is set, so the next tick leaves the blanked count as
		// it is.
		form.toolbar.Controls[0].Text = "";
		Raise(form.Timer1, "OnTick", EventArgs.Empty);
		Assert.Equal("", form.toolbar.Controls[0].Text);
		((Button)form.messboite.Controls[2]).PerformClick();
		Assert.True(form.messboite.IsDisposed);
		Assert.False(WinForm.Units.WinForm.downloading);
		// With the mail already recorded in id_conv, this tick refreshes the count but opens no
		// new popup.
		Raise(form.Timer1, "OnTick", EventArgs.Empty);
		Assert.Same(popup, form.rich);
		Assert.Equal("2 unread", form.toolbar.Controls[0].Text);
	}

	[Fact]
	public void RefusedChecksOpenNothing()
	{
		TWinForm form = Checked("example.org");
		// A domain changes the link to the GMAIL_SERVER environment value plus a/domain/?, and
		// this check opens no popup.
		Assert.Equal(Environment.GetEnvironmentVariable("GMAIL_SERVER") + "a/example.org/?", WinForm.Units.WinForm.gmail_link);
		Assert.Null(form.rich);
		// A wrong password also opens nothing and leaves id_conv empty.
		Settings("alice", "wrong");
		form = new TWinForm();
		Raise(form.Timer1, "OnTick", EventArgs.Empty);
		Assert.Null(form.rich);
		Assert.Equal("", WinForm.Units.WinForm.id_conv);
	}

	[Fact]
	public void ToolbarClickListsTheMailsAsLinks()
	{
		TWinForm form = Checked(null);
		Raise(form.toolbar, "OnClick", EventArgs.Empty);
		Assert.True(form.lepanneau.Visible);
		Assert.Equal(2, form.lab.Links.Count);
		LinkLabel.Link second = form.lab.Links[1];
		Assert.Equal("Report draft", form.lab.Text.Substring(second.Start, second.Length));
		// Each link's data is a URL that holds its message_id parameter.
		Assert.Contains("message_id=18f29e0a11223344&", (string)second.LinkData);
	}
}
