using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
	/// <summary>
	/// View model for one entry in the invalid-names list; it raises a change notification only
	/// when a value really changes.
	/// </summary>
	public class InvalidItemNameViewModel : ViewModelBase
	{
		private ImageSource fileImage;
		public ImageSource FileImage
		{
			get { return fileImage; }
			set
			{
				if (Equals(fileImage, value)) return;
				fileImage = value;
				NotifyPropertyChanged("FileImage");
			}
		}


		private bool isDirectory;
		public bool IsDirectory
		{
			get { return isDirectory; }
			set
			{
				if (isDirectory == value) return;
				isDirectory = value;
				NotifyPropertyChanged("IsDirectory");
			}
		}


		private string relPathAndName;
		/// <summary>
		/// Full path, including the name of the file.
		/// </summary>
		public string RelPathAndName
		{
			get { return relPathAndName; }
			set
			{
				if (string.Equals(relPathAndName, value, System.StringComparison.Ordinal)) return;
				relPathAndName = value;
				NotifyPropertyChanged("RelPathAndName");
			}
		}


		private string relPathWithoutName;
		/// <summary>
		/// Relative path, without the name of the file.
		/// </summary>
		public string RelPathWithoutName
		{ 
			get { return relPathWithoutName; }
			set
			{
				if (string.Equals(relPathWithoutName, value, System.StringComparison.Ordinal)) return;
				relPathWithoutName = value;
				// RelPath_GUI is computed from this field, so it has to be notified here as well
				// as its own name.
				NotifyPropertyChanged("RelPath_GUI");
				NotifyPropertyChanged("RelPathWithoutName");
			}
		}

		public string RelPath_GUI
		{
			get
			{
				// Path separators are shown as " › " breadcrumbs, so "a/b/c" displays as "a › b ›
				// c"; null or empty gives "".
				if (!string.IsNullOrEmpty(RelPathWithoutName))
					return RelPathWithoutName.Replace("/", " › ");
				return "";
			}
		}

		private string originalName;
		public string OriginalName
		{
			get { return originalName; }
			set
			{
				if (string.Equals(originalName, value, System.StringComparison.Ordinal)) return;
				originalName = value;
				NotifyPropertyChanged("OriginalName");
			}
		}


		private string suggestedName;
		public string SuggestedName
		{
			get { return suggestedName; }
			set
			{
				if (string.Equals(suggestedName, value, System.StringComparison.Ordinal)) return;
				suggestedName = value;
				NotifyPropertyChanged("SuggestedName");
			}
		}

		private bool hasSuggestion;
		public bool HasSuggestion
		{
			get { return hasSuggestion; }
			set
			{
				if (hasSuggestion == value) return;
				hasSuggestion = value;
				NotifyPropertyChanged("HasSuggestion");
			}
		}

		private List<System.Tuple<string, DetailedHighlightedString.Types.Validity>> highlights;
		public List<System.Tuple<string, DetailedHighlightedString.Types.Validity>> Highlights
		{
			get { return highlights; }
			set
			{
				if (Equals(highlights, value)) return;
				highlights = value;
				NotifyPropertyChanged("Highlights");
			}
		}

		private ICommand renameItemCommand;
		public ICommand RenameItemCommand
		{
			get { return renameItemCommand; }
			set
			{
				if (Equals(renameItemCommand, value)) return;
				renameItemCommand = value;
				NotifyPropertyChanged("RenameItemCommand");
			}
		}

		// isDir indicates whether this is a directory or not
		public InvalidItemNameViewModel(ImageSource pic, string originalRelPathAndName, bool isDir
			, List<DetailedHighlightedString.Types.Part> highlights, IResolveInvalidNamesViewModel host
			)
		{
			this.IsDirectory = isDir;

			this.FileImage = pic;

			// Path info
			RelPathAndName = originalRelPathAndName;
			// The directory part and the name are both split from the full relative path, so the
			// two always describe the same item.
			RelPathWithoutName = MyPath.GetDirectoryName(RelPathAndName, false);
			OriginalName = MyPath.GetFileName(originalRelPathAndName, false);

			// Parts are copied into tuples, keeping their order; a null highlights list throws
			// here.
			this.Highlights = highlights.Select(x => new System.Tuple<string, DetailedHighlightedString.Types.Validity>(x.Part_, x.Validity)).ToList();

			// The command passes this item to the host's command, so the host decides how the
			// rename is done.
			RenameItemCommand = new DelegateCommand(sender => host.RenameItemCommand.Execute(this));
		}

		/// <summary>
		/// We are only interested in the last directory name so clear all unnecessary parts.
		/// This might results hiding a valid filename.
		/// Example: with a/b/c/d/f[g]h/i we want to display only (f[g]h/i) because the [g] part is bad
		///			 but with a/b/c[d/e]f[g]h/i we want to display only (f[g]h/i) because is is efective
		/// </summary>
		/// <returns></returns>
		private List<DetailedHighlightedString.Types.Part> fixHighlights(
			List<DetailedHighlightedString.Types.Part> highlights
			)
		{
			var result = new List<DetailedHighlightedString.Types.Part>();
			// Walks from the end, keeping parts up to and including the last one that holds a '/',
			// cut to the text after its last slash.
			for (int i = highlights.Count - 1; i >= 0; --i)
			{
				var part = highlights[i];
				if (!part.Part_.Contains('/'))
				{
					result.Add(part);
					continue;
				}

				// We hit the first part having path and got rid of the unnecessary parts
				part.Part_ = part.Part_.Substring(part.Part_.LastIndexOf('/') + 1);
				result.Add(part);
				break;
			}

			// The order must be reversed.
			result.Reverse();

			return result;
		}

		internal async Task UpdateSuggestedName(System.Func<string, Task<string>> getSuggestedName)
		{
			// The suggestion is looked up by the full relative path; HasSuggestion is set only
			// after the await finishes, so a failed lookup leaves it false.
			this.SuggestedName = await getSuggestedName(this.RelPathAndName);
			HasSuggestion = true;
		}
	}
}
