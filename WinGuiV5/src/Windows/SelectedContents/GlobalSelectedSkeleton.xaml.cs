/*
 * Placeholder panel for a selected item: the constructor picks a hero image path from the skeleton
 * type and loads it into the Image element through the multi-DPI markup extension.
 */
namespace WinGuiV5.Windows.SelectedContents
{
    using System.Windows.Controls;
    using WinGuiV5.ViewModel;
    using WinGuiV5.View;
    using WinGuiV5.Model;
    using GalaSoft.MvvmLight.Ioc;

    /// <summary>
    /// Skeleton for selected folder / tresor
    /// </summary>
    public partial class GlobalSelectedSkeleton : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalSelectedSkeleton" /> class.
        /// </summary>
        public GlobalSelectedSkeleton(SkeletonType type = SkeletonType.Folder)
        {
            this.InitializeComponent();

            string hero;

            // Tresor and Folder share one image, and so do Recent and LiveLink; any value not
            // listed falls to the default label, which is stacked with Folder.
            switch (type)
            {
                case SkeletonType.FileRequestLink:
                    hero = "../Images/selecteditem/filerequests-skeleton-hero.png";
                    break;
                case SkeletonType.Tresor:
                    hero = "../Images/selecteditem/skeleton-hero.png";
                    break;
                default:
                case SkeletonType.Folder:
                    hero = "../Images/selecteditem/skeleton-hero.png";
                    break;
                case SkeletonType.Recent:
                    hero = "../Images/selecteditem/recents-skeleton-hero.png";
                    break;
                case SkeletonType.LiveLink:
                    hero = "../Images/selecteditem/recents-skeleton-hero.png";
                    break;
                case SkeletonType.Contact:
                    hero = "../Images/selecteditem/contact-skeleton-hero.png";
                    break;
            }

            // The default case covers every other value, so hero is always assigned before this
            // read and the compiler accepts it.
            this.Image.Source = new MarkupExtensions.MultiDpiExtension(hero).MyProvideValue();
        }
    }
}
