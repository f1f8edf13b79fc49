using System.Windows.Forms;

namespace WinForm
{
	public partial class TWinForm
	{
		private System.ComponentModel.IContainer components;
		internal TextBox TextBox1, TextBox2, TextBox3, TextBox4, TextBox5, TextBox6, TextBox7, TextBox8, TextBox9;
		internal CheckBox CheckBox1, CheckBox2, CheckBox3, CheckBox4, CheckBox5;
		internal RadioButton RadioButton2, RadioButton3, RadioButton5, RadioButton6;
		internal Label Label7;
		internal Button Button12;
		internal Timer Timer1;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			TextBox[] texts = { TextBox1 = new TextBox(), TextBox2 = new TextBox(), TextBox3 = new TextBox(), TextBox4 = new TextBox(), TextBox5 = new TextBox(), TextBox6 = new TextBox(), TextBox7 = new TextBox(), TextBox8 = new TextBox(), TextBox9 = new TextBox() };
			for (int i = 0; i < texts.Length; i++)
			{
				texts[i].SetBounds(10, 10 + 30 * i, 150, 20);
			}
			CheckBox[] checks = { CheckBox1 = new CheckBox(), CheckBox2 = new CheckBox(), CheckBox3 = new CheckBox(), CheckBox4 = new CheckBox(), CheckBox5 = new CheckBox() };
			for (int i = 0; i < checks.Length; i++)
			{
				checks[i].SetBounds(250, 40 + 30 * i, 20, 20);
			}
			Panel option = new Panel();
			option.SetBounds(250, 190, 50, 25);
			option.Controls.Add(RadioButton2 = new RadioButton());
			option.Controls.Add(RadioButton3 = new RadioButton());
			Panel option2 = new Panel();
			option2.SetBounds(250, 220, 50, 25);
			option2.Controls.Add(RadioButton5 = new RadioButton());
			option2.Controls.Add(RadioButton6 = new RadioButton());
			RadioButton2.SetBounds(0, 0, 20, 20);
			RadioButton3.SetBounds(25, 0, 20, 20);
			RadioButton5.SetBounds(0, 0, 20, 20);
			RadioButton6.SetBounds(25, 0, 20, 20);
			Label7 = new Label();
			Label7.Text = "@gmail.com";
			Label7.SetBounds(165, 13, 80, 20);
			Button12 = new Button();
			Button12.Text = "Domain...";
			Button12.SetBounds(250, 8, 80, 23);
			Button12.Click += new System.EventHandler(Button12_Click);
			Timer1 = new Timer(components);
			Timer1.Enabled = true;
			Timer1.Tick += new System.EventHandler(Timer1_Tick);
			CheckBox4.CheckedChanged += new System.EventHandler(CheckBox4_CheckedChanged);
			CheckBox5.CheckedChanged += new System.EventHandler(CheckBox5_CheckedChanged);
			TextBox1.TextChanged += new System.EventHandler(Credentials_TextChanged);
			TextBox2.TextChanged += new System.EventHandler(Credentials_TextChanged);
			TextBox9.KeyPress += new KeyPressEventHandler(TextBox9_KeyPress);
			TextBox9.TextChanged += new System.EventHandler(TextBox9_TextChanged);
			Controls.AddRange(texts);
			Controls.AddRange(checks);
			Controls.AddRange(new Control[] { option, option2, Label7, Button12 });
			Width = 360;
			Text = "Settings";
		}
	}
}
