using System;
using System.Reflection;
using System.Windows.Forms;

namespace XPause
{
    /// <summary>
    /// The program's name, version, copyright and description, from the assembly's attributes.
    /// </summary>
    partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Each attribute must be present: GetCustomAttribute gives null for a missing one, and
            // the property read then throws.
            string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            this.Text = "About " + product;
            this.labelProductName.Text = product;
            // The version prints as four dot-separated numbers, such as Version 1.0.0.0.
            this.labelVersion.Text = "Version " + assembly.GetName().Version;
            this.labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
            this.textBoxDescription.Text = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute))).Description;
        }
    }
}
