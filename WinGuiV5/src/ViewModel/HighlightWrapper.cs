/*
 * Pairs a file name with its list of highlight strings for binding. Each setter raises a change
 * notification only when the new value differs.
 */
using System.Collections.Generic;

namespace WinGuiV5.ViewModel
{
    public class HighlightWrapper : ViewModelBase
    {
	    public HighlightWrapper( List<string> hglts, string fileName )
	    {
	        FileName = fileName;
	        Highlights = hglts;
	    }

	    private List<string> highlights;
	    public List<string> Highlights
	    {
	        get { return this.highlights; }
	        set
	        {
	            // Lists compare by reference, so editing the same list in place raises no
	            // notification.
	            if ( Equals( this.highlights, value ) )
	            {
	                return;
	            }
	            this.highlights = value;
	            this.NotifyPropertyChanged( "Highlights" );
	        }
	    }

	    private string fileName;
	    public string FileName
	    {
	        get { return this.fileName; }
	        set
	        {
	            if ( this.fileName == value )
	            {
	                return;
	            }
	            this.fileName = value;
	            this.NotifyPropertyChanged( "FileName" );
	        }
	    }

    }
}
