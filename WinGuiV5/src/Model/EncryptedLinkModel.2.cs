/*
 * Drives the encrypted-links list screen. Initialize must run first: it builds the list view
 * model, wires its commands and subscribes to core live-link events. Links reach the list two
 * ways: UpdateLinksList pulls every live-link state and either rebuilds the list (addLinks) or
 * merges it (updateLinks). Core events push single added, changed or removed links through
 * addOrUpdateLink and removeItemIfNeeded. These list edits run inside RunOnGui at ApplicationIdle
 * priority. The selected link is reported to the selection host through SelectionChanged, and
 * Dispose undoes the subscriptions once.
 */
namespace WinGuiV5.Model
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.IO;
    using System.Windows.Threading;
	using Zenlavo.AsyncCore.ManagedWrapper;
	using Garrimex.Asyncapi.Messages;
	using Microsoft.Win32;
	using WinGuiV5.Properties;
	using WinGuiV5.ZenlavoModel;
	using WinGuiV5.Utilities;
	using WinGuiV5.ViewModel;
	using WinGuiV5.Views.Notices;
	using WinGuiV5.Windows;
	using WinGuiV5.Windows.SelectedContents;
	using WPFFolderBrowser;
    using SmartFormat;

	using Task = System.Threading.Tasks.Task;
	using Window = System.Windows.Window;
	using MessageBox = WinGuiV5.Utilities.MessageBoxShows;
	using Log = WinGuiV5.Utilities.UserSessionLogger;

	/// <summary>
	/// Hosts the links list as selectable content; it shares EncryptedLinksVM with the views and
	/// the selection switcher.
	/// </summary>
	internal class EncryptedLinkModel : ZenlavoModelBase, ISelectedContentHost, ICreatableModel
	{
		/// <summary>
		/// Switcher that decides what the side pane shows; used to fall back to
		/// GlobalAdditionalContent when the selected link goes away.
		/// </summary>
		private AdditionalContentSwitcher selectedSwitcher;
		private FileOpener fileOpener;
		/// <summary>
		/// Kept from Initialize for the first other-uploads tutorial, which needs input.Main and
		/// input.MainVM.
		/// </summary>
		private EncryptedLinkModelInputParameters input;
		/// <summary>
		/// Set by the first Dispose call so later calls return at once.
		/// </summary>
		private bool disposing;

        public UserSpecificObjects CurrentUser { get; set; }

		public GlobalSelectedLinks GlobalAdditionalContent { get; set; }

		public void Initialize(IModelInputParameters pars)
		{
			// Any other parameter type leaves the model uninitialised, with no commands and no
			// event subscriptions.
			if (!(pars is EncryptedLinkModelInputParameters))
				return;

			// This local shadows the field of the same name; the field is only assigned near the
			// end of Initialize.
			var input = pars as EncryptedLinkModelInputParameters;
			selectedSwitcher = input.Selectioner;
			CurrentUser = input.CurrentUser;
            fileOpener = input.FileOpener;

			// Replaces the default view model created at the field initializer, so the handlers
			// below bind to this new instance. CanCreateLiveLinks is true only when the userspace
			// reports the default error code, that is, no error.
			EncryptedLinksVM = new EncryptedLinksViewModel(CurrentUser.Global.GlobalSpecificData.NotOnlyMyLinksShown)
			{
				CanCreateLiveLinks = CurrentUser.UserspaceState.CanCreateLiveLink == default(Error.Types.ErrorCode),
				MyEmail = CurrentUser.Email
			};
			selectedSwitcher.RegisterSelectable(this);

            // Added and state-change events share one handler, because both arrive as a full
            // LiveLinkState and go through addOrUpdateLink.
            TheCore.LiveLinkStateEvent += TheCore_LiveLinkStateEvent;
            TheCore.LiveLinkAddedEvent += TheCore_LiveLinkStateEvent;
            TheCore.LiveLinkRemovedEvent += TheCore_LiveLinkRemovedEvent;


            // Starts the first list load without waiting for it, so Initialize returns while links
            // are still being fetched.
            new Task(async () => { await UpdateLinksList(); }).Start();
            GlobalAdditionalContent = new GlobalSelectedLinks() { DataContext = EncryptedLinksVM };
			selectedSwitcher.ChangeSelected(GlobalAdditionalContent);
			// Exactly one item ends up highlighted: all are cleared, then only the new selection
			// is set, and a null selection leaves none highlighted.
			EncryptedLinksVM.OnDangerousPropertyChanged(x => EncryptedLinksVM.SelectedLink, () =>
			{
				var link = EncryptedLinksVM.SelectedLink;

				foreach (var item in EncryptedLinksVM.Links)
				{
					item.IsHighlighted = false;
				}

				if (link != null)
				{
					link.IsHighlighted = true;
				}

				SelectionChanged?.Invoke(link);
			});

			// Persists the show-others'-links toggle in the global settings so it survives the
			// next Initialize.
			EncryptedLinksVM.OnDangerousPropertyChanged(x => EncryptedLinksVM.NotOnlyMyLinks, () =>
			{
				var on = EncryptedLinksVM.NotOnlyMyLinks;
				CurrentUser.Global.GlobalSpecificData.NotOnlyMyLinksShown = on;
			});
			// Argument rules: "FIL" or "DIR" mark the New Link button; any other string is a path;
			// a string array contributes only its first entry; anything else opens a file chooser.
			EncryptedLinksVM.NewLinkCommand = new AsyncDelegateCommand(async (arg) =>
			{
				string[] paths = null;

				bool fromNewLinkButton = false, isFile = false;

				if (arg is string)
				{
					var str = arg as string;
					if (str == "FIL" || str == "DIR")
					{
						fromNewLinkButton = true;
						if (str == "FIL")
						{
							isFile = true;
						}
					}
					else
					{
						paths = new[] { arg as string };
					}
				}
				else if (arg is string[])
				{
					paths = new[] { (arg as string[]).First() };
				}
				else
				{
					paths = new[]
					{
						CommonUtils.ChooseFilePath(ContextEnvironment.OriginalDefaultTresorPath, App.Current.MainWindow)
					};
				}

				// Both button variants pick through ChooseFolderPath. "FIL" passes the original
				// default tresor path, the main window and true; "DIR" passes the default tresor
				// path, no owner and false.
				if (fromNewLinkButton)
				{
                    Log.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.NewLinkButton);
                    Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, isFile ? "files" : "folders", "1");
                    Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", "yes");
                    if (isFile)
					{
						paths = new[] { CommonUtils.ChooseFolderPath(ContextEnvironment.OriginalDefaultTresorPath, App.Current.MainWindow, true) };
					}
					else
					{
						paths = new[] { CommonUtils.ChooseFolderPath(ContextEnvironment.DefaultTresorPath, null, false) };
					}
				}

				// A cancelled chooser yields a null entry, so the command stops here without a
				// dialog.
				if (paths.Length == 0 || paths[0] == null || paths.Length > 1)
					return;

				paths = paths.Where(x => x != null).ToArray();
				if (paths.Length == 0 || paths[0] == null)
					return;
				// File.Exists is false for folders and for missing paths, so both of those are
				// treated as folder links.
				bool isFileLink = paths.Length == 1 && File.Exists(paths[0]);

				Tuple<TresorId, string> tresorInfo = null;
				try
				{
					// Item1 is the tresor holding the path, with value 0 meaning none, and Item2
					// is the path used when it lies in a tresor. Exceptions are swallowed below,
					// so tresorInfo may stay null.
					tresorInfo = await IsFileInSyncedTresor(paths[0]);

					if (tresorInfo.Item1.Value == 0)
					{
						Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", "yes");
					}
					else
					{
						if (paths.Length > 1)
						{
							if (!await MessageBox.ShowSomeQuestionDialogAsync(Resources.OtherUploads_LinkForMoreItemsInSyncedTresorHeader
								, Resources.MessageBox_ShowTheseItems
								, Resources.MessageBox_Cancel
								, MessageBoxIconTypes.Warning
								, Resources.OtherUploads_LinkForMoreItemsInSyncedTresorDescription
								))
							{
								return;
							}

							await fileOpener.ShowCloudBrowser(tresorInfo.Item1, tresorInfo.Item2);
							return;
						}
					}
				}
				catch { }

				// The link is local when the lookup failed (null) or found no tresor. Local links
				// keep the chosen paths; tresor links use Item2 together with the tresor id.
				bool isLocal = tresorInfo == null || tresorInfo.Item1.Value == 0;

				await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(new CreateLiveLinksModelInputParameters
				{
					TresorId = isLocal ? new TresorId() : tresorInfo.Item1,
					CurrentUser = CurrentUser,
					IsLocal = isLocal,
					RelOrFullPaths = isLocal ? paths : new[] { tresorInfo.Item2 },
					IsFileLink = isFileLink,
                    IsFolderLink = !isFileLink,
					IsTresorLink = false
				});
				// Refreshes the list after the share dialog closes so a newly created link appears
				// without waiting for a core event.
				await UpdateLinksList();
			});

			EncryptedLinksVM.RevokeSharedFile = new AsyncDelegateCommand(async (arg) =>
			{
				if (!(arg is LinkViewModel))
					return;

				var lvm = arg as LinkViewModel;

				// Metrics for the revoke are collected into the live-link flow and sent before the
				// revoke itself is attempted.
				Log.Helper.AddOrUpdateFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked, "", "", "minimal");

				Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", lvm.TypeStringForMetrics);
				Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", lvm.IsInOtherUploads ? "yes" : "no");
				Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "bad_password_limit_exceeded", lvm.IsBadPasswordLimitExceeded ? "yes" : "no");
				Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit_exceeded", lvm.IsOpenLimitReached ? "yes" : "no");
				Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired", lvm.IsExpired ? "yes" : "no");
				Log.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "reactivate", "no");
				Log.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked);
				// Only the index of the link being revoked is remembered, and only if that link is
				// the current selection.
				var selectedLinkIndex = -1;
				if (EncryptedLinksVM.SelectedLink?.Id.Equals(lvm.Id) == true)
				{
					selectedLinkIndex = EncryptedLinksVM.SelectedIndex;
				}
				if (await RevokeSharedFile(lvm, CurrentUser))
				{
					var count = EncryptedLinksVM.FilteredLinks.Count();
					// Restores selection near the old position after a successful revoke. Index 0
					// is not restored. Example: selected index 5 and 5 links left, so 5 is not
					// below 5 and index 4 is selected.
					if (selectedLinkIndex > 0 && count > 0)
					{
						if (selectedLinkIndex < count)
						{
							EncryptedLinksVM.SelectedIndex = selectedLinkIndex;
						}
						else
						{
							EncryptedLinksVM.SelectedIndex = count - 1;
						}
					}
					ToastManager.Instance.ShowToastNotification(Resources.Toast_LinkRevoke, WinGuiV5.ViewModel.MessageBoxIconTypes.Success);
				}
			});

			EncryptedLinksVM.RevokeInvitationLinkCommand = new DelegateCommand(async (arg) =>
			{
				var linkToDelete = arg as InvitationLinkMemberViewModel;
				if (linkToDelete == null)
					return;

				// The side pane is switched away first so it does not keep showing the link being
				// removed.
				if (EncryptedLinksVM.SelectedLink?.Id.Equals(linkToDelete.Id) == true)
				{
					selectedSwitcher.ChangeSelected(GlobalAdditionalContent);
				}
				await this.revokeInvitationLink(linkToDelete);
			});

			// Dropped items take the same path handling as NewLinkCommand, so a dropped string or
			// string array becomes the link path.
			EncryptedLinksVM.DropFile = new DelegateCommand((arg) =>  { EncryptedLinksVM.NewLinkCommand.Execute(arg);  });
			EncryptedLinksVM.AccessLogsCommand = new DelegateCommand((arg) =>
			{
				var link = arg as LiveLinkViewModel;
				var inputPars = new AccessLogsModelInputParameters()
				{
					CurrentUser = CurrentUser,
					LinkId = link.Id,
					LinkState = link.GetLinkState(),
					TresorId = link.TresorId,
					Source = EncryptedLinksVM.LinkActionSource
				};
				link.FromContextMenu = false;
				new ModelCreator<AccessLogsWindow, AccessLogsModel>().ShowModalDialogQuestion(inputPars);
			});
			EncryptedLinksVM.GetFullShareUrl = new AsyncDelegateCommand(async (arg) =>
			{
				if (!(arg is LinkViewModel))
					return;

				LinkViewModel liveLink = arg as LinkViewModel;

                // The copy-link metric is logged before the empty-URL check, so it is counted even
                // when nothing is shown.
                Log.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_CopyLink, false);
                if (string.IsNullOrEmpty(liveLink.Link))
				{
					await App.Current.Logger.LogError("Link url is empty, cannot copy");
					return;
				}

				// Opens the share window without the email-provider screen; EmailLinkCommand below
				// opens the same window with it.
				await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(new EmailLinkInputParameters()
				{
					CurrentUser = CurrentUser,
					LinkVM = liveLink,
					FromEmailProvidersScreen = false
				});

			});

			EncryptedLinksVM.EmailLinkCommand = new AsyncDelegateCommand(async (arg) =>
			{
				if (!(arg is LinkViewModel))
					return;

				LinkViewModel liveLink = arg as LinkViewModel;

				if (string.IsNullOrEmpty(liveLink.Link))
				{
					await App.Current.Logger.LogError("Link url is empty, cannot copy");
					return;
				}

				await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(new EmailLinkInputParameters()
				{
					CurrentUser = CurrentUser,
					LinkVM = liveLink,
					FromEmailProvidersScreen = true
				});

			});

			EncryptedLinksVM.EditLinkCommand = new AsyncDelegateCommand(async (arg) =>
			{
				var link = arg as LiveLinkViewModel;
				if (link == null)
					return;
				// Reads the current state from the core instead of the cached view model; if the
				// read throws, the edit silently does nothing.
				ProtoWrapper<LiveLinkState> lls;
				try
				{
					lls = await TheCore.GetLiveLinkStateAsync(link.Id);
				}
				catch { return; }
				// Editing another user's link needs an explicit confirmation; cancel ends the
				// command.
				if (!lls.Proto.Creator.IsMe)
				{
					if (!await MessageBox.ShowSomeQuestionDialogAsync(
						WinGuiV5.Properties.Resources.LL_ModifyWarnTitle,
						WinGuiV5.Properties.Resources.MessageBox_OK,
						WinGuiV5.Properties.Resources.MessageBox_Cancel,
						MessageBoxIconTypes.Warning,
						WinGuiV5.Properties.Resources.LL_ModifyWarnDescription))
					{
						return;
					}
					// Waits 200 ms between the warning dialog closing and the share window
					// opening.
					await Task.Delay(200);
				}

				await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(new EditLiveLinksModelInputParameters()
				{
					CurrentUser = CurrentUser,
					LinkState = lls
				});
			});

			EncryptedLinksVM.ForceRefreshCommand = new AsyncDelegateCommand(async (a) =>
			{
				await UpdateLinksList();
			});

			EncryptedLinksVM.RemoveAllCommand = new DelegateCommand((arg) =>
			{
				// Runs in the background so the command returns at once; RemovingAll stays true
				// until the finally block clears it.
				new Task(async () =>
				{
					EncryptedLinksVM.RemovingAll = true;
					try
					{
						// Works on a snapshot, because UpdateLinksList(true) changes Links during
						// the loop and the live collection must not be enumerated while it
						// changes.
						var links = EncryptedLinksVM.Links.ToArray();
						foreach (var link in links)
						{
							// Only links passing the current view filter are revoked. A failed
							// revoke is ignored so the rest continue, and the list is merged after
							// each link.
							if (EncryptedLinksVM.FilterOnConditions(link) && link is LinkViewModel)
							{
								try
								{
									await RevokeSharedFile(link as LinkViewModel, CurrentUser, true);
								}
								catch { }
								await UpdateLinksList(true);
							}
						}
					}
					catch (Exception ex)
					{
						await App.Current.Logger.LogError("Failed to revoke all expired EL IL! ", ex);
					}
					finally
					{
						EncryptedLinksVM.RemovingAll = false;
					}
				}).Start();
			});

			EncryptedLinksVM.RemoveAllExpiredCommand = new AsyncDelegateCommand(async (arg) =>
			{
				// Ids are fixed before the dialog opens: expired LinkViewModel entries that also
				// pass the active filter.
				var expiredLinkIds = EncryptedLinksVM.Links
					.Where(x =>
					{
						var lvm = x as LinkViewModel;
						return lvm?.IsExpired ?? false;
					})
					.Where(x => EncryptedLinksVM.FilterOnConditions(x))
					.Select(x => x.Id)
					.ToList();

				// Metric logging is wrapped so its failure cannot stop the confirmation dialog.
				try
				{
					var dic = new Dictionary<string, string>();
					dic.Add("link_count", expiredLinkIds.Count.ToString());
					dic.Add("all_users_links", EncryptedLinksVM.NotOnlyMyLinks ? "yes" : "no");
					dic.Add("search_active", string.IsNullOrEmpty(EncryptedLinksVM.LinkNameFilter) ? "no" : "yes");
					Log.Instance.LogMetricAlways(ExtendedMetricsType.RevokeAllExpiredLinks, dic, false);
				}
				catch { }

                await new ModelCreator<DeleteConfirmWindow, ConfirmAndProgressModel>().ShowModalDialogQuestion(
					new ConfirmAndProgressModelInputParameters
					{
						CurrentUser = CurrentUser,
						LinkIds = expiredLinkIds,
						OperationType = expiredLinkIds.Count == 1 ? ConfirmAndProgressOperationType.RevokeExpiredLiveLink : ConfirmAndProgressOperationType.RevokeMultipleExpiredLiveLinks
					});
			});

			EncryptedLinksVM.OpenLocationCommand = new AsyncDelegateCommand(async (arg) =>
			{
				var lVM = arg as LinkViewModel;
				if (lVM == null)
					return;

				// Opens the cloud browser at the link's tresor and file path; arguments that are
				// not a LinkViewModel are ignored.
				await fileOpener.ShowFileInCloudBrowser(lVM.TresorId, lVM.FilePath);
            });

			this.input = input;
			// Subscribed after the field assignment so the handler can rely on input being set.
			CurrentUser.LinkCreationFinishedSuccessfully += CurrentUser_LinkCreationFinishedSuccessfully;
		}

		/// <summary>
		/// Shows the other-uploads tutorial only for the first such link; clearing
		/// IsFirstOtherUploadsLink keeps it from showing again.
		/// </summary>
		void CurrentUser_LinkCreationFinishedSuccessfully()
		{
			if (CurrentUser.Global.CoreInitializer.Config.UseOtherUploads)
			{
				if (CurrentUser.Global.GlobalSpecificData.IsFirstOtherUploadsLink)
				{
					CurrentUser.OtherUploadsTutorial = new OtherUploadsTutorial((App.Current.MainWindow as WindowHost), input.Main);
					CurrentUser.OtherUploadsTutorial.ShowTresorsTab(() => { input.Main.MainWindowVM.AllTresorsSelected = true; });

					input.MainVM.ShouldShowOtherUploads = true;
					CurrentUser.Global.GlobalSpecificData.IsFirstOtherUploadsLink = false;
				}
			}
		}

		void TheCore_LiveLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
		{
			// Removal is posted to the GUI dispatcher at idle priority, like every other list
			// change here.
			RunOnGui(() => { removeItemIfNeeded(arg.Id); }, DispatcherPriority.ApplicationIdle);
		}

		void TheCore_LiveLinkStateEvent(CoreBase core, ProtoWrapper<LiveLinkState> link)
		{
			// Tresor data is looked up before dispatching. With no tresor id or no matching
			// tresor, the name is empty and the type is the enum default.
			var tresKvp = link.TresorId != default(TresorId)
				? CurrentUser?.Tresors?.FirstOrDefault(tres => tres.Key == link.TresorId)
				: null;
			var tresorName = tresKvp?.Value?.Name ?? "";
			var type = tresKvp?.Value != null ? tresKvp.Value.Value.SpecialTresorType : default(TresorState.Types.SpecialTresorType);
			var tonight = DateTime.Now;
			// Despite its name, tomorrow is midnight at the start of today.
			var tomorrow = new DateTime(tonight.Year, tonight.Month, tonight.Day);
			
			RunOnGui(
				() =>
				{
					var liveLink = new LiveLinkViewModel(link.Proto, EncryptedLinksVM, link.TresorId, link.Id)
					{
						ExpirationDaysLeft = (int)(link.Proto.ExpirationDate.ToDateTime() - tomorrow).TotalDays
						,TresorName = tresorName
						,TresorType = type
					};
					// Tresor id 0 and the OtherUploads tresor both count as special; only the
					// latter also sets IsInOtherUploads.
					liveLink.IsInSpecialTresor = link.TresorId.Value == 0 || type == TresorState.Types.SpecialTresorType.OtherUploads;
					liveLink.IsInOtherUploads = type == TresorState.Types.SpecialTresorType.OtherUploads;

					// Only an added link triggers ReSort; an in-place replacement keeps its
					// position, and sort failures are ignored.
					if (addOrUpdateLink(liveLink))
					{
						try { EncryptedLinksVM.ReSort(); } catch { }
					}

                  
                },
				DispatcherPriority.ApplicationIdle);
		}

		/// <summary>
		/// Returns true only when the core removal succeeds. Cancel or failure returns false, and
		/// isSilent skips both the confirmation and the error dialog.
		/// </summary>
		private async Task<bool> revokeInvitationLink(InvitationLinkMemberViewModel ili, bool isSilent = false)
		{
			if (!isSilent)
			{
                string question = Resources.InvitationLink_RevokeConfirm;
                // Expired invitations use the remove wording instead of revoke; the role name,
                // lowercased, is formatted into the question.
                if (ili.IsExpired)
                {
                    question = Resources.InvitationLink_RemoveConfirm;
                }

                if (!await MessageBox.ShowSomeQuestionDialogAsync(Smart.Format(question, ili.SelectedNewRole.Role.ToString().ToLower())
					, Resources.MessageBox_Remove
					, Resources.MessageBox_Cancel
					, MessageBoxIconTypes.Warning))
				{
					return false;
				}
			}

			try
			{
				await TheCore.RemoveTresorMemberAsync(ili.Id, ili.TresorId);
			}
			catch (Exception ex)
			{
				await App.Current.Logger.LogError("Failed to revoke invitation link. ", ex);
				if (!isSilent)
				{
					MessageBox.ShowUnknownErrorDialog(
					Resources.InvitationLink_RevokeFailed,
					Resources.MessageBox_OK,
					MessageBoxIconTypes.Error);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Replaces the whole list on the GUI thread and reselects by id. If the previously
		/// selected id is absent, SelectedLink becomes null.
		/// </summary>
		private void addLinks(List<LinkViewModel> links)
		{
			if (EncryptedLinksVM?.Links == null)
				return;

			RunOnGui(async () =>
			{
				EncryptedLinksVM.IsFileListLoading = true;
				Id? selectedId = EncryptedLinksVM.SelectedLink?.Id;
				try
				{
					EncryptedLinksVM.Links.Clear();
					EncryptedLinksVM.Links.AddRange(links);
					if (selectedId.HasValue)
					{
						EncryptedLinksVM.SelectedLink = EncryptedLinksVM.Links.FirstOrDefault(x => x.Id.Equals(selectedId));
					}
				}
				catch (Exception ex)
				{
					await App.Current.Logger.LogError("Failed to add invitation links to links list!", ex);
				}
				// Sorting is tried even when filling failed, and the loading flag is cleared after
				// both steps either way.
				try
				{
					EncryptedLinksVM.ReSort();
				}
				catch (Exception ex)
				{
					await App.Current.Logger.LogError("Failed to resort links list!", ex);
				}
				EncryptedLinksVM.IsFileListLoading = false;

			}, DispatcherPriority.ApplicationIdle);
		}

		/// <summary>
		/// Merges a fresh list into the current one without clearing it, so selection and scrolling
		/// are disturbed less than by addLinks.
		/// </summary>
		private void updateLinks(List<LinkViewModel> links)
		{
			if (EncryptedLinksVM?.Links == null)
				return;
			RunOnGui(async () =>
			{
				try
				{
					var updated = false;
					foreach (var link in links)
					{
						if (addOrUpdateLink(link))
						{
							updated = true;
						}
					}
					// Any LinkViewModel in the list that equals none of the fresh links is
					// removed; entries of other types are left in place.
					var notUpdatedItems = EncryptedLinksVM.Links.Select(le=>le).Where(le => le is LinkViewModel &&!links.Any(x=>x.Equals(le))).ToList();

					foreach (var notUpdatedItem in notUpdatedItems)
					{
						if(removeItemIfNeeded(notUpdatedItem.Id))
						{
							updated = true;
						}
					}

					// Sorts only when something was added or removed, since in-place replacements
					// do not trigger a sort.
					if (updated)
					{
						EncryptedLinksVM.ReSort();
					}

				}
				catch (CoreException ex)
				{
					await App.Current.Logger.LogError("Failed to update(!) invitation links to links list! Reason: ", ex);
				}
				catch (Exception ex)
				{
					await App.Current.Logger.LogError("Failed to update(!) invitation links to links list!", ex);
				}
			}, DispatcherPriority.ApplicationIdle);
		}

		/// <summary>
		/// IndexOf matches by the view model's equality. Returns true only when the link is new. A
		/// replacement re-assigns SelectedLink when the selected id matches, so the selection
		/// follows the new object.
		/// </summary>
		private bool addOrUpdateLink(LinkViewModel link)
		{
			var id = EncryptedLinksVM.SelectedLink?.Id;

			var idx = EncryptedLinksVM.Links.IndexOf(link);
			if (idx == -1)
			{
				EncryptedLinksVM.Links.Add(link);
				return true;
			}
			EncryptedLinksVM.Links[idx] = link;
			if (id.HasValue && id == link.Id)
			{
				EncryptedLinksVM.SelectedLink = EncryptedLinksVM.Links[idx];
			}
			return false;
		}

		/// <summary>
		/// Returns false when the id is unknown. A selected link first switches the side pane back
		/// to the global content, and only then is the link removed.
		/// </summary>
		private bool removeItemIfNeeded(Id linkId)
		{
			var linkVmToRemove = EncryptedLinksVM.Links.FirstOrDefault(linkVM => linkVM.Id == linkId);
			if (linkVmToRemove == null)
			{
				return false;
			}
			if (EncryptedLinksVM.SelectedLink?.Id.Equals(linkId) == true)
			{
				selectedSwitcher.ChangeSelected(GlobalAdditionalContent);
			}
			EncryptedLinksVM.Links.Remove(linkVmToRemove);
			return true;
		}

        /// <summary>
        /// With onlyUpdate the list is merged in place without the loading indicator; otherwise it
        /// is rebuilt from scratch. On failure an update keeps the current list, and a full rebuild
        /// gets an empty list, so it then shows no links.
        /// </summary>
        internal async Task UpdateLinksList(bool onlyUpdate = false)
        {
            var linkList = new List<LinkViewModel>();


            // This call is outside the try, so a failure here propagates to the caller before any
            // list flag changes. Each tresor id must appear once, since ToDictionary throws on a
            // repeated key.
            var tresorStates = await TheCore.GetTresorStatesAsync();
            var tresorNames = tresorStates.ToDictionary(tres => tres.TresorId, tres => tres.Proto.Name);
            var tresorSpecialTypes = tresorStates.ToDictionary(tres => tres.TresorId, tres => tres.Proto.SpecialTresorType);
            var tonight = DateTime.Now;
            var tomorrow = new DateTime(tonight.Year, tonight.Month, tonight.Day);

            try
            {


                var liveLinks = await TheCore.GetLiveLinkStatesAsync();
                linkList.AddRange(
                    liveLinks
                    .Select(link =>
                    {
                        var liveLink = new LiveLinkViewModel(link.Proto, EncryptedLinksVM, link.TresorId, link.Id)
                        {
                            ExpirationDaysLeft = (int)(link.Proto.ExpirationDate.ToDateTime() - tomorrow).TotalDays,
                        };
                        // Links to an unknown tresor get an empty name and the Standard type.
                        liveLink.TresorName = tresorNames.ContainsKey(link.TresorId) ? tresorNames[link.TresorId] : "";
                        liveLink.TresorType = tresorSpecialTypes.ContainsKey(link.TresorId) ? tresorSpecialTypes[link.TresorId] : TresorState.Types.SpecialTresorType.Standard;

                        liveLink.IsInSpecialTresor = link.TresorId.Value == 0 || (tresorSpecialTypes.ContainsKey(link.TresorId) && tresorSpecialTypes[link.TresorId] == TresorState.Types.SpecialTresorType.OtherUploads);
                        liveLink.IsInOtherUploads = tresorSpecialTypes.ContainsKey(link.TresorId) && tresorSpecialTypes[link.TresorId] == TresorState.Types.SpecialTresorType.OtherUploads;
                        return liveLink;
                    })
                    );
            }
            catch (Exception ex)
            {
                if (!onlyUpdate)
                {
                    EncryptedLinksVM.IsFileListLoading = false;
                    EncryptedLinksVM.IsFileListLoadFailed = true;
                }
                await App.Current.Logger.LogError("Error while GetLiveLinkStatesAsync", ex);
                if (onlyUpdate)
                {
                    return;
                }
            }

            


            // The catch above falls through to here only for a full rebuild, which then passes the
            // empty list to addLinks.
            if (onlyUpdate)
            {
                updateLinks(linkList);
            }
            else
            {
                addLinks(linkList);
            }
        }

        #region ISelectedContentHost members
        public object GetViewModel() => EncryptedLinksVM;

		/// <summary>
		/// Unsubscribes exactly the handlers Initialize attached; LiveLinkAddedEvent was bound to
		/// the state handler, so that is the one removed.
		/// </summary>
		public void Dispose()
		{
			if (disposing)
			{
				return;
			}
			disposing = true;
			TheCore.LiveLinkStateEvent -= this.TheCore_LiveLinkStateEvent;
			TheCore.LiveLinkAddedEvent -= TheCore_LiveLinkStateEvent;
			TheCore.LiveLinkRemovedEvent -= TheCore_LiveLinkRemovedEvent;

			CurrentUser.LinkCreationFinishedSuccessfully -= CurrentUser_LinkCreationFinishedSuccessfully;

			input = null;
			CurrentUser = null;
		}

		public ISelectedContentOperator GetSelectedContent()
		{
			// May be null when nothing is selected.
			return EncryptedLinksVM.SelectedLink;
		}

		/// <summary>
		/// Raised by the SelectedLink change handler with the new link or null.
		/// </summary>
		public event Action<ISelectedContentOperator> SelectionChanged;


        #endregion

        #region ViewModels
        /// <summary>
        /// Replaced by Initialize, so bindings taken before Initialize see this default instance.
        /// </summary>
        public EncryptedLinksViewModel EncryptedLinksVM { get; set; } = new EncryptedLinksViewModel();
		#endregion
	}
}
