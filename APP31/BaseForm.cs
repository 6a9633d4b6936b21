using System.Windows.Forms;

/// <summary>
/// 窗体基类：各窗体的内容放在 panel1 里(APP31 与 PrintAnalyze 共用)
/// </summary>
public class BaseForm : Form
{
    protected Panel panel1;

    public BaseForm()
    {
        panel1 = new Panel();
        panel1.Name = "panel1";
        // Fills the client area so derived forms lay out inside it.
        panel1.Dock = DockStyle.Fill;
        this.Controls.Add(panel1);
    }
}
