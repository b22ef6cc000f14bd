using System;
using System.Management;
using System.Windows.Forms;

namespace SyvoRix.Forms
{
    /// <summary>
    /// Tools → analyzer: shows the machine's processors and graphics adapters, the hardware the
    /// encoders run on. WMI failures are shown in place of the list.
    /// </summary>
    public class FrmIntelAnalyzer : Form
    {
        public FrmIntelAnalyzer()
        {
            TextBox text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
            Controls.Add(text);
            ClientSize = new System.Drawing.Size(480, 300);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Analyzer";
            text.Text = "Processors: " + Environment.ProcessorCount + Environment.NewLine + "64-bit: " + Environment.Is64BitOperatingSystem + Environment.NewLine;
            try
            {
                foreach (string wmiClass in new[] { "Win32_Processor", "Win32_VideoController" })
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name FROM " + wmiClass))
                        foreach (ManagementObject item in searcher.Get())
                            text.AppendText(item["Name"] + Environment.NewLine);
            }
            catch (Exception ex)
            {
                text.AppendText(ex.Message);
            }
        }
    }
}
