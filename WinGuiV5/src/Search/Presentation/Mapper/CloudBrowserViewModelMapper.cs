/*
 * Turns domain search matches into cloud browser item view models. The runtime type of the match
 * picks the view model, and the RelPathInfo that file and directory rows need is built here.
 */
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Search.Domain.Model;
using WinGuiV5.Search.Presentation.ViewModel;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Search.Presentation.Mapper
{
	internal static class CloudBrowserViewModelMapper
	{
		public static ICloudBrowserItemViewModel ToViewModel(this SearchMatchEntity match)
		{
			string fullFilter = match.Filter;

			switch (match)
			{
				case SearchMatchFileEntity entity:
				{
					// The directory flag picks the directory or the file view model. Both receive
					// the parent path of the match, its path info and the highlight parts, each
					// normalized with string.Normalize.
					var tresorId = (TresorId) entity.TresorId;
					var parentRelPath = RelPathUtils.GetParentRelPathOrEmpty(entity.RelPath);
					var info = entity.ToRelPathInfo();
					var highlights = entity.Highlight.Part.Select(x => x.Normalize()).ToList();
					return entity.IsDirectory
						? new SearchResultDirectoryViewModel(tresorId, parentRelPath, info, highlights, fullFilter)
						: new SearchResultFileViewModel(tresorId, parentRelPath, info, highlights, fullFilter);
				}
				case SearchMatchTresorEntity entity:
					return new SearchResultTresorViewModel(entity.TresorState, fullFilter);
				default:
					// Any other SearchMatchEntity subclass is rejected with an ArgumentException.
					throw new System.ArgumentException();
			}
		}

		public static RelPathInfo ToRelPathInfo(this SearchMatchFileEntity match)
		{
			// Copies the match fields and takes Name from the relative path through
			// RelPathUtils.GetFileName.
			return new RelPathInfo
			{
				FileSize = match.FileSize,
				ModificationDate = match.ModificationDate,
				CreationDate = match.CreationDate,
				IsTrash = match.IsTrash,
				IsDirectory = match.IsDirectory,
				Name = RelPathUtils.GetFileName(match.RelPath)
			};
		}
	}
}
