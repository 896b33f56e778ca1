namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoHeader.xaml
    /// </summary>
    public partial class ZenlavoHeader
    {
        /// <summary>
        /// Only loads its XAML content; it has no logic of its own.
        /// </summary>
        public ZenlavoHeader()
        {
            InitializeComponent();
        }
    }
}
