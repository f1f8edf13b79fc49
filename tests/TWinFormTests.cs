using System;
using Microsoft.Win32;
using WinForm;
using Xunit;

public class TWinFormTests
{
	private static RegistryKey Settings(string user, string pass)
	{
		Registry.CurrentUser.DeleteSubKeyTree("Software\\Gdow2007\\", false);
		RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Gdow2007\\");
		key.SetValue("User", user);
		key.SetValue("Pass", pass);
		WinForm.Units.WinForm.downloading = false;
		WinForm.Units.WinForm.id_conv = "";
		return key;
	}

	[Fact]
	public void StartReadsStoredSettings()
	{
		// "Zp!~" under the key "dowdow" is stored as "?`xc".
		RegistryKey key = Settings("alice", "?`xc");
		key.SetValue("Check4", "True");
		key.SetValue("Check5", "True");
		key.SetValue("BrowseLast", "7");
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
}
