/*
 * View model for placing signing fields on a PDF before a sign request is sent. Setting Path
 * resets all state and loads the pages with PdfSharp, so Path must be set before any placeholder
 * is added, because positioning indexes Pages. Placeholders carry one continuous Y coordinate
 * across all pages stacked with gaps and scaled by the zoom factor; GetPageFromY turns it into a
 * page index and a Y within that page, and FixPositionOfElement keeps each field inside its page.
 * After every add, remove or user change FindIntersections flags overlapping fields, and
 * ContinueAction turns the placeholders into Annotations for the host.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.SignRequest;
using Type = WinGuiV5.Windows.PdfAnnotation.Type;

namespace WinGuiV5.Windows.PdfAnnotation;

public class SignRequestAnnotationViewModel : ViewModelBase
{
    /// <summary>
    /// ZoomLevelIndex indexes this table; InitialZoomLevel must appear here exactly, since Clear
    /// looks it up with Array.IndexOf and an index of -1 would break ZoomFactor.
    /// </summary>
    public static readonly double[] ZoomLevels =
        [0.25, 0.33, 0.5, 0.67, 0.75, 0.8, 0.9, 1.0, 1.1, 1.25, 1.5, 1.75, 2.0, 2.5, 3.0, 4.0, 5.0];

    private readonly ISignRequestCreateHost _host;
    private readonly SignRequestCreationMetrics _signRequestCreationMetrics;
    private string _path;
    /// <summary>
    /// Unscaled height of all pages plus one gap per page, for example two 842-unit pages with gap
    /// G give 1684 + 2G.
    /// </summary>
    public double PdfDocumentHeight;
    private User _selectedUser;
    private bool _isQualified;
    private bool _isInitElementPressed;
    private int _pageCount;
    private int _currentPageIndex;
    private int _zoomLevelIndex;
    private double _verticalOffset;
    private double _horizontalOffset;
    public ICommand CommandBack { get; }
    public ICommand CommandContinue { get; }
    /// <summary>
    /// The user picker switches to a dropdown once there are more than three users.
    /// </summary>
    public bool ShowDropdown => Users.Count > 3;

    public bool HasAnyInvalidElement => PlaceholderElements.Any(a => a.IsInvalid);

    /// <summary>
    /// The init elements are built first, one per field type, so the palette exists before the view
    /// binds to it; the date format is read from the cached e-sign state and shared through
    /// ElementPlaceholder.
    /// </summary>
    public SignRequestAnnotationViewModel(ISignRequestCreateHost host, ICoreService coreService, SignRequestCreationMetrics _signRequestCreationMetrics)
    {
        _host = host;
        this._signRequestCreationMetrics = _signRequestCreationMetrics;
        CreateInitElements();
        CommandContinue = new DelegateCommand(_ => ContinueAction(), null, null);
        CommandBack = new DelegateCommand(_ => _host.ShowSettings(), null, null);
        ElementPlaceholder.UpdateDateFormat(coreService.Cache.UserspaceState.EsignState.DateFormat);
    }

    public User SelectedUser
    {
        get => _selectedUser;
        set
        {
            if (_selectedUser == value) return;
            _selectedUser = value;
            NotifyPropertyChanged(nameof(SelectedUser));
        }
    }

    public bool IsQualified
    {
        get => _isQualified;
        set
        {
            if (_isQualified == value) return;
            _isQualified = value;
            NotifyPropertyChanged(nameof(IsQualified));
        }
    }

    public string Path
    {
        get => _path;
        // Assigning the same path returns early and does not reload; a new path clears fields,
        // pages and zoom, then loads the page sizes in that order so the pages pick up the reset
        // zoom.
        set
        {
            if (_path == value) return;
            _path = value;
            NotifyPropertyChanged(nameof(Path));
            Clear();
            UpdatePdfSize();
        }
    }

    public ObservableCollection<Page> Pages { get; } = new();
    public Dictionary<Type, ElementInit> InitElements { get; } = new();
    public List<ElementPlaceholder> PlaceholderElements { get; } = new();
    public List<Annotation> Annotations { get; } = new();
    public List<User> Users { get; } = new();

    public ElementPlaceholder GetSelectedPlaceHolderElement()
    {
        return PlaceholderElements.FirstOrDefault(element => element.IsSelected);
    }

    public ElementInit GetSelectedInitElement()
    {
        return InitElements.Values.FirstOrDefault(element => element.IsSelected);
    }

    public void UnSelectPlaceHolderElement()
    {
        var elementPlaceholder = GetSelectedPlaceHolderElement();
        if (elementPlaceholder != null) elementPlaceholder.IsSelected = false;
    }

    public void UnSelectInitElement()
    {
        var elementInit = GetSelectedInitElement();
        if (elementInit != null) elementInit.IsSelected = false;
    }

    /// <summary>
    /// Clearing the previous selection first keeps at most one placeholder selected at a time.
    /// </summary>
    public void SelectPlaceHolderElement(ElementPlaceholder element)
    {
        UnSelectPlaceHolderElement();
        element.IsSelected = true;
    }

    public void SelectInitElement(ElementPlaceholder element)
    {
        UnSelectInitElement();
        element.IsSelected = true;
    }

    private void UpdatePdfSize()
    {
        // Import mode is enough because only page sizes are read; each Page gets its index and the
        // current ZoomFactor, which Clear has just reset to the initial level.
        using (var inputDocument = PdfReader.Open(Path, PdfDocumentOpenMode.Import))
        {
            for (var idx = 0; idx < inputDocument.Pages.Count; idx++)
            {
                var page = new Page(inputDocument.Pages[idx], idx) { ZoomFactor = ZoomFactor };
                Pages.Add(page);
            }
        }

        PageCount = Pages.Count;
        PdfDocumentHeight = Pages.Sum(page => page.HeightOriginal) + PageCount * SignRequestPdfAnnotationWindow.PdfGapBetweenPages;
    }

    public void UpdateUsers(List<User> usersNew)
    {
        // Users present in both lists stay, users missing from usersNew are removed along with all
        // their placeholders, then overlaps are recomputed and the new users are appended at the
        // end. Membership depends on how User defines equality.
        var usersIntersect = usersNew.Intersect(Users).ToList();
        Users.Where(user => !usersIntersect.Contains(user))
                .ToList()
                .ForEach(user =>
                {
                    Users.Remove(user);
                    PlaceholderElements.Where(placeholder => placeholder.User == user)
                                       .ToList()
                                       .ForEach(placeholder => PlaceholderElements.Remove(placeholder));
                });

        FindIntersections();

        var usersToAdd = usersNew.Where(user => !usersIntersect.Contains(user))
                                 .ToList();
        Users.AddRange(usersToAdd);
        // The selection falls back to the first user when it is unset or was removed, so usersNew
        // needs at least one user here.
        if (SelectedUser == null || !Users.Contains(SelectedUser))
            SelectedUser = Users[0];
    }

    public bool IsInitElementPressed
    {
        get => _isInitElementPressed;
        set
        {
            if (_isInitElementPressed == value) return;
            _isInitElementPressed = value;
            NotifyPropertyChanged(nameof(IsInitElementPressed));
        }
    }

    private void CreateInitElements()
    {
        // One ElementInit is created for every Type value except NoType, keyed by its type.
        Enum.GetValues(typeof(Type)).Cast<Type>().ForEach(type =>
        {
            if (type == Type.NoType) return;
            InitElements.Add(type, new ElementInit(type));
        });
    }

    public void RemovePlaceHolderElement(ElementPlaceholder elementPlaceholder)
    {
        // The render is removed and overlaps recomputed, so fields that only clashed with this one
        // lose their invalid flag.
        elementPlaceholder.RemoveElementRender();
        PlaceholderElements.Remove(elementPlaceholder);
        FindIntersections();
    }

    public void AddPlaceHolderElement(ElementPlaceholder elementPlaceholder)
    {
        // The metric is recorded on every add; the remove handler lets the element remove itself
        // through this view model, and overlaps are checked only after the position is clamped,
        // because the overlap test depends on the final position.
        _signRequestCreationMetrics.SignerFieldAdded();

        PlaceholderElements.Add(elementPlaceholder);
        elementPlaceholder.RemoveHandler = RemovePlaceHolderElement;
        UpdatePlaceHolderElement(elementPlaceholder);
        FindIntersections();
    }

    public void UpdatePlaceHolderElement(ElementPlaceholder elementPlaceholder)
    {
        // The page is derived before clamping because FixPositionOfElement reads element.Page and
        // YOnPage.
        UpdatePdfPosition(elementPlaceholder);
        FixPositionOfElement(elementPlaceholder);
    }

    public void ReAddInitElements()
    {
        InitElements.Values.ForEach(element =>
        {
            element.IsQualified = IsQualified;
            element.CreateRenderViews();
            element.OriginalHeight = element.DefaultHeight;
            // Palette elements start at their default height with a width set by the default
            // ratio.
            element.OriginalWidth = element.DefaultHeight * element.DefaultRatio;
            switch (element.Type)
            {
                case Type.Name:
                    element.WidthInit = 112;
                    break;
                case Type.Date:
                    // The date width is estimated from the format's length, with a four-letter
                    // month token replaced by the long name "september"; for example "dd mmmm
                    // yyyy" becomes 17 characters, and 17 * 6 / 0.75 gives 136.
                    var dformat = ElementPlaceholder.DateFormat.ToLower()
                        .Replace("mmmm", "september");
                    element.WidthInit = dformat.Length * 6 / .75;
                    break;
            }

            element.ElementToRender.Cursor = Cursors.Hand;
            element.ElementToRender.SetTopMargin(10);
            element.ElementToRender.SetRightMargin(20);
            // The press flag and the selection are set in the preview phase and the event is
            // marked handled, so the press does not travel on to the elements underneath.
            element.ElementToRender.PreviewMouseDown += (sender, args) =>
            {
                IsInitElementPressed = true;
                if (GetSelectedInitElement() != element) SelectInitElement(element);
                args.Handled = true;
            };
            element.IsSelected = false;
        });
    }

    public void ReAddPlaceholderElements()
    {
        PlaceholderElements.ForEach(placeholder =>
        {
            placeholder.CreateRenderViews();
            // Hack to trigger update of X and Y
            placeholder.X = placeholder.X;
            placeholder.Y = placeholder.Y;

            // Hack to trigger update of Width and Height
            placeholder.OriginalWidth = placeholder.OriginalWidth;
            placeholder.OriginalHeight = placeholder.OriginalHeight;

            // After the render views are rebuilt, selection is cleared and the page mapping and
            // clamping are redone, then overlaps are checked once for the whole list.
            placeholder.IsSelected = false;
            UpdatePlaceHolderElement(placeholder);
        });
        FindIntersections();
    }

    public void FindIntersections()
    {
        // Each element is compared with every other one in both directions, so both fields of an
        // overlapping pair are flagged even if HasIntersection is one-sided; the flag is reset
        // first so resolved overlaps clear.
        foreach (var element in PlaceholderElements)
        {
            element.IsInvalid = false;
            foreach (var elementCompare in PlaceholderElements)
                if (element != elementCompare)
                    if (element.HasIntersection(elementCompare)
                        || elementCompare.HasIntersection(element))
                        element.IsInvalid = true;
        }

        // HasAnyInvalidElement is computed, so it has to be announced by hand after the flags
        // change.
        NotifyPropertyChanged(nameof(HasAnyInvalidElement));
    }

    private void FixPositionOfElement(ElementPlaceholder element)
    {
        var page = Pages[element.Page];
        // Limits are in scaled units; the horizontal limit allows 5 extra units past the page
        // width.
        var maxY = page.HeightOriginal * ZoomFactor;
        var maxX = (page.WidthOriginal + 5) * ZoomFactor;

        // X is clamped to the page's left and right edges, and Y only to the top of the whole
        // document.
        if (element.X <= 0) element.X = 0;
        if (element.X + element.RenderWidth >= maxX) element.X = maxX - element.RenderWidth;
        if (element.Y <= 0) element.Y = 0;

        // A field that runs past its page's bottom is moved up by the overflow and its page
        // recomputed; at zoom 0.8 an 842-high page gives maxY 673.6, so YOnPage 650 with height 40
        // moves Y up by 16.4.
        if (element.YOnPage + element.RenderHeight > maxY)
        {
            var diffY = element.YOnPage + element.RenderHeight - maxY;
            element.Y -= diffY;
            UpdatePdfPosition(element);
        }
    }

    private void UpdatePdfPosition(ElementPlaceholder element)
    {
        var (page, y) = GetPageFromY(element.Y);
        element.YOnPage = y;
        element.Page = page;
        element.PageHeight = Pages[page].HeightOriginal;
    }

    public (int Page, double Y) GetPageFromY(double y)
    {
        // Pages are walked while y lies below the scaled bottom of the current page plus its gap;
        // the last page takes any y beyond the end. With zoom 1, pages 842 high and a gap of 10, y
        // = 900 gives page 1 at local Y 48. At least one page must be loaded.
        var page = 0;
        var sumOfHeight = (Pages[page].HeightOriginal + SignRequestPdfAnnotationWindow.PdfGapBetweenPages) * ZoomFactor;
        var currentY = y;

        while (y >= sumOfHeight && page < PageCount - 1)
        {
            var passedHeight = (Pages[page].HeightOriginal + SignRequestPdfAnnotationWindow.PdfGapBetweenPages) * ZoomFactor;
            currentY -= passedHeight;
            sumOfHeight += (Pages[++page].HeightOriginal + SignRequestPdfAnnotationWindow.PdfGapBetweenPages) * ZoomFactor;
        }

        return (page, currentY);
    }

    /// <summary>
    /// Returns the scaled top of a page, the sum of the earlier pages' heights and gaps; in the
    /// example above page 1 starts at 852.
    /// </summary>
    public double GetYOfPage(int page)
    {
        var sumOfHeight = 0d;
        for (var i = 0; i < page; i++) sumOfHeight += (Pages[i].HeightOriginal + SignRequestPdfAnnotationWindow.PdfGapBetweenPages) * ZoomFactor;

        return sumOfHeight;
    }

    public void ClearPreviousSizes(Type[] filter = null)
    {
        // With no filter the comparison is null != false, which is true, so every init element is
        // reset; with a filter only the listed types are.
        InitElements.Where(pair => filter?.Contains(pair.Key) != false)
                    .ForEach(pair =>
                    {
                        pair.Value.HeightInit = 0;
                        pair.Value.WidthInit = 0;
                    });
    }

    private void Clear()
    {
        ClearPreviousSizes();
        PlaceholderElements.Clear();
        Pages.Clear();
        // Zoom returns to the initial 0.8 level and scrolling to the top left.
        ZoomLevelIndex = Array.IndexOf(ZoomLevels, InitialZoomLevel);
        VerticalOffset = 0;
        HorizontalOffset = 0;
    }

    private void ContinueAction()
    {
        // Page mapping is refreshed for every field before conversion, so the annotations match
        // the current positions; Annotations is replaced rather than appended to.
        PlaceholderElements.ForEach(UpdatePdfPosition);

        Annotations.Clear();
        Annotations.AddRange(PlaceholderElements.Select(a => a.ToAnnotation()));

        _host.ShowSummaryOrError(false);
    }

    #region ScrollInformation

    public int PageCount
    {
        get => _pageCount;
        set
        {
            if (_pageCount == value) return;
            _pageCount = value;
            // CurrentPage and IsForwardEnabled depend on PageCount, so they are announced with it.
            NotifyPropertyChanged(nameof(CurrentPage));
            NotifyPropertyChanged(nameof(IsForwardEnabled));
            NotifyPropertyChanged(nameof(PageCount));
        }
    }

    public int CurrentPageIndex
    {
        get => _currentPageIndex;
        set
        {
            if (_currentPageIndex == value) return;
            _currentPageIndex = value;
            NotifyPropertyChanged(nameof(CurrentPage));
            NotifyPropertyChanged(nameof(IsForwardEnabled));
            NotifyPropertyChanged(nameof(IsBackwardEnabled));
            NotifyPropertyChanged(nameof(CurrentPageIndex));
        }
    }

    /// <summary>
    /// Shown one-based, so index 0 of 3 pages reads "1/3".
    /// </summary>
    public string CurrentPage => $"{CurrentPageIndex + 1}/{PageCount}";
    public bool IsForwardEnabled => CurrentPageIndex < PageCount - 1;
    public bool IsBackwardEnabled => CurrentPageIndex > 0;

    #endregion

    #region ZoomInformation

    private const double InitialZoomLevel = 0.8;

    public bool IsZoomOutEnabled => ZoomLevelIndex > 0;
    public bool IsZoomInEnabled => ZoomLevelIndex < ZoomLevels.Length - 1;
    public double ZoomFactor => ZoomLevels[ZoomLevelIndex];
    /// <summary>
    /// The percentage is truncated to an integer, so 0.25 shows as "25%".
    /// </summary>
    public string ZoomPercent => $"{(int)(ZoomFactor * 100)}%";

    public int ZoomLevelIndex
    {
        get => _zoomLevelIndex;
        set
        {
            if (_zoomLevelIndex == value) return;
            _zoomLevelIndex = value;
            // All zoom-derived properties are announced together so the buttons, factor and label
            // stay in step with the index.
            NotifyPropertyChanged(nameof(IsZoomOutEnabled));
            NotifyPropertyChanged(nameof(IsZoomInEnabled));
            NotifyPropertyChanged(nameof(ZoomFactor));
            NotifyPropertyChanged(nameof(ZoomPercent));
            NotifyPropertyChanged(nameof(ZoomLevelIndex));
        }
    }

    #endregion

    #region OffsetInformation

    public double VerticalOffset
    {
        get => _verticalOffset;
        set
        {
            if (_verticalOffset == value) return;
            _verticalOffset = value;
            NotifyPropertyChanged(nameof(VerticalOffset));
        }
    }

    public double HorizontalOffset
    {
        get => _horizontalOffset;
        set
        {
            if (_horizontalOffset == value) return;
            _horizontalOffset = value;
            NotifyPropertyChanged(nameof(HorizontalOffset));
        }
    }

    #endregion
}

public class SignRequestAnnotationViewModelDesignTime : SignRequestAnnotationViewModel
{
    /// <summary>
    /// Designer-only instance with sample users and the first user selected; the host, core service
    /// and metrics are passed as null.
    /// </summary>
    public SignRequestAnnotationViewModelDesignTime() : base(null, null, null)
    {
        Users.AddRange([
            new User("invisible@woman.example", 1),
            new User("ghost@rider.example", 2),
            new User("iron@man.example", 3),
            new User("spider@man.example", 1),
            new User("hell@cow.example", 1),
            new User("lady@sif.example", 1),
            new User("captain@marvel.example", 1)
        ]);
        SelectedUser = Users[0];
    }
}
