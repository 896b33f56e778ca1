/*
 * Holds the list of bars a horizontal bar chart shows, each one an item view model.
 */
using System.Collections.Generic;

namespace WinGuiV5.ViewModel.Share
{
    public class HorizontalBarChartViewModel
    { 
        public List<IHorizontalBarChartItemViewModel> ChartItems { get; set; } = new List<IHorizontalBarChartItemViewModel>();
    }
}
