/*
 * Keeps the list of braille math expressions behind a menu view, mirrors it into a web view model
 * and loads and saves it as text files. The braille code is read from a current-user registry
 * value, with a default written back when it is missing, and is pushed into the translator. A
 * registry watcher then keeps it up to date on the dispatcher thread. Expressions arrive from the
 * editor dialog, a command-line argument or a file, and each becomes a
 * MathEquationMenuItemViewModel with a sequential id. Every add or remove is also sent to
 * DesmosWebViewModel. Files start with a header line naming the braille code, followed by one
 * expression per line.
 */
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Helpers;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using WebDriverLib.Services.Interfaces;
using LicensingLib.Services.Interfaces;
using BrailleReaderLib.Utils;

namespace App.GraphSettings
{

	/// <summary>
	/// Dispose releases only the registry watcher, which exists only when the registry key could be
	/// opened.
	/// </summary>
	public sealed class MathMenuViewModel : AbstractBaseMenuViewModel, IDisposable
	{

		protected readonly IFileManagerDialogService FileDialogService;
		protected readonly IMathBrailleTranslator Translator;
		protected readonly IMathProviderService MathProvider;
		protected readonly ILicensingManager LicensingManager;
		/// <summary>
		/// Set from outside through InitMessageFocusCommand and null until then, so every call goes
		/// through the null-conditional operator.
		/// </summary>
		private CommonLib.Utils.DelegateCommand _initMessageFocusCommand;
		private readonly CommonLib.Helpers.RegistryEventWatcher _registryWatcher;
		private readonly KEYMAPEditViewModel _desmosWebViewModel;
		private Visibility _initMessageVisibility;
		/// <summary>
		/// Written only by SetBrailleCode, so it always matches what the translator was last given;
		/// export headers carry it and import headers are compared with it.
		/// </summary>
		private string _brailleCode = string.Empty;
		/// <summary>
		/// Ids from NextId start at 10 and rise by one for each added expression; removed ids are
		/// not reused.
		/// </summary>
		private int _nextId = 10;
		private string _headerTitle = MessageResources.GetText27();

		public MathMenuViewModel(CommonLib.Services.Interfaces.INavigationService navigationService, IFileManagerDialogService fileDialogService, IMathBrailleTranslator store, IMathProviderService mathProvider, IMapInteractionManager webViewProvider, ILicensingManager licensingManager) : base(navigationService)
		{
			this.FileDialogService = fileDialogService;
			this.Translator = store;
			this.MathProvider = mathProvider;
			this.LicensingManager = licensingManager;
			// Gets the same ListItems collection, so the web view model works on the items this
			// class adds and removes.
			this._desmosWebViewModel = new KEYMAPEditViewModel(navigationService, fileDialogService, webViewProvider, this.ListItems);
			// Opened writable because a default value may be written back below.
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(ResourceStrings.GetString(-1188429574), true);
			if (registryKey != null)
			{
				string str = ResourceStrings.GetString(-1188429672);
				// A missing or non-string value is replaced with the default and stored, so later
				// reads and the watcher find a string.
				if (!(registryKey.GetValue(str) is string str1))
				{
					str1 = ResourceStrings.GetString(-1188423927);
					registryKey.SetValue(str, str1, RegistryValueKind.String);
				}
				this.SetBrailleCode(str1);
				// Created only on this path, so _registryWatcher stays null when the key is
				// absent.
				this._registryWatcher = new RegistryEventWatcher(registryKey, str);
				this._registryWatcher.ValueChanged += new Action<object>(this.OnRegistryValueChanged);
			}
			else
			{
				this.SetBrailleCode(ResourceStrings.GetString(-1188423927));
			}
			// Takes the first command-line argument with a fixed prefix and splits it;
			// AddBrailleMaterials then keeps only the pieces that are non-blank braille material.
			string str2 = Enumerable.FirstOrDefault<string>(Environment.GetCommandLineArgs(), (s) => s.StartsWith(ResourceStrings.GetString(-1188428874)));
			if (str2 != null)
			{
				NLogger.Debug(ResourceStrings.GetString(-1188429646) + str2, ResourceStrings.GetString(-1188428936), 125);
				string[] strArrays = str2.Split(ResourceStrings.GetString(-1188429735), StringSplitOptions.None);
				this.AddBrailleMaterials(strArrays);
			}
			// Subscribed only after the command-line items are added, so those additions do not
			// pass through OnListItemsChanged.
			this._listItems.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.OnListItemsChanged);
		}

		/// <summary>
		/// Runs on every add, remove or clear: an empty list shows the init message and moves focus
		/// to it; any other list hides it.
		/// </summary>
		private void OnListItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (!Enumerable.Any<AbstractBaseMenuItemViewModel>(this._listItems))
			{
				this.InitMessageVisibility = Visibility.Visible;
				InitMessageFocusCommand?.Execute(null);
				return;
			}
			else
			{
				this.InitMessageVisibility = Visibility.Collapsed;
				return;
			}
		}

		public CommonLib.Utils.DelegateCommand InitMessageFocusCommand
		{
			get
			{
				return this._initMessageFocusCommand;
			}
			set
			{
				this._initMessageFocusCommand = value;
			}
		}

		public KEYMAPEditViewModel DesmosWebViewModel
		{
			get
			{
				return this._desmosWebViewModel;
			}
		}

		public string HeaderTitle
		{
			get
			{
				return this._headerTitle;
			}
			set
			{
				this._headerTitle = value;
				// Raises change notification so bindings to HeaderTitle refresh.
				base.OnPropertyChanged(ResourceStrings.GetString(-1188429727));
			}
		}

		/// <summary>
		/// Builds the edit hint by formatting a message with the formatted input gesture text.
		/// </summary>
		public static string EditGestureText
		{
			get
			{
				return string.Format(MessageResources.GetText32(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(ModifierKeyStrings.GetText13(), LocalizedStrings.GetText13()));
			}
		}

		public Visibility InitMessageVisibility
		{
			get
			{
				return this._initMessageVisibility;
			}
			set
			{
				this._initMessageVisibility = value;
				base.OnPropertyChanged(ResourceStrings.GetString(-1188429697));
			}
		}

		/// <summary>
		/// Updates the translator first and then the field; called from the constructor and from
		/// registry changes.
		/// </summary>
		private void SetBrailleCode(string code)
		{
			this.Translator.SetMathCode(code);
			this._brailleCode = code;
		}

		/// <summary>
		/// Opens the expression editor, titled with the current braille code, passing the old text
		/// in. The dialog hands back its value through a callback that sets result, and result is
		/// read as soon as ShowDialog returns. Returns null when no value came back; an empty
		/// string is possible and tells TriggerSelectedItem to delete.
		/// </summary>
		public string EditExpression(string expression)
		{
			object result = null;
			string text = MessageResources.GetText23() + ResourceStrings.GetString(-1188429805) + this._brailleCode;
			this.FileDialogService.ShowDialog(
				typeof(ExpressionEditorViewModel),
				text,
				new NavigationParameters
				{
					{NativeBrailleDialogViewModel.GetBrailleContentParam, new CommonLib.Utils.DelegateCommand((value) => {result = value;})},
					{NativeBrailleDialogViewModel.BrailleContentParam, expression},
					{NativeBrailleDialogViewModel.WindowTitleParam, text}
				},
				SizeToContent.WidthAndHeight,
				WindowStartupLocation.CenterOwner,
				false,
				false
			);
			if (result == null)
			{
				return null;
			}
			try
			{
				return result.ToString();
			}
			catch (FormatException formatException)
			{
				NLogger.Error(ResourceStrings.GetString(-1188429348), formatException, ResourceStrings.GetString(-1188428936), 180);
				this.FileDialogService.ShowGenericMessageBox(CommonLib.Resources.strings.ExpressionWrongFormat);
			}
			return null;
		}

		/// <summary>
		/// Edits the selected expression: null leaves it unchanged, an empty string deletes it, and
		/// any other text updates it, re-runs the web script, refocuses it and starts a license
		/// check.
		/// </summary>
		public override void TriggerSelectedItem()
		{
			MathEquationMenuItemViewModel item = base._selectedItem as MathEquationMenuItemViewModel;
			if (item != null)
			{
				string str = item.KeyMathExpression.GetExpressionText();
				string str1 = this.EditExpression(str);
				if (str1 == null)
				{
					return;
				}
				// An empty result is not a cancel; clearing the text removes the expression from
				// both the list and the web view model.
				if (!string.Empty.Equals(str1))
				{
					item.KeyMathExpression.SetExpressionText(str1);
					item.UpdateExpression();
					DesmosWebViewModel?.ExecuteExpressionScript();
					base.ListItemsFocusCommand?.Execute(base._listItems.IndexOf(item));
					// Runs on the thread pool so the license check does not hold up the UI thread.
					Task.Run(new Action(this.CheckLicense));
					return;
				}
				else
				{
					int num = base._listItems.IndexOf(item);
					// Removing fires OnListItemsChanged, which shows the init message if this was
					// the last item.
					base._listItems.RemoveAt(num);
					DesmosWebViewModel?.RemoveExpression(item.KeyMathExpression);
				}
			}
		}

		public void CreateNewExpression()
		{
			// A cancelled or empty edit adds nothing, because AddExpression ignores null and empty
			// text.
			string str = this.EditExpression(string.Empty);
			this.AddExpression(str);
		}

		/// <summary>
		/// Each non-empty expression gets a fresh id from NextId, is added to the list and the web
		/// script, and then takes focus at its new index.
		/// </summary>
		public void AddExpression(string expression)
		{
			if (!string.IsNullOrEmpty(expression))
			{
				MathExpressionModel model = new MathExpressionModel(this.NextId(), expression);
				MathEquationMenuItemViewModel item = new MathEquationMenuItemViewModel(this.Translator, this.MathProvider, this.FileDialogService, model);
				base.AddItem(item, -1);
				DesmosWebViewModel?.ExecuteExpressionScript();
				base.ListItemsFocusCommand?.Execute(base._listItems.IndexOf(item));
			}
		}

		/// <summary>
		/// Removes the selection from the list and the web view model, then calls ViewModelFocus,
		/// which targets the init message once the list is empty.
		/// </summary>
		public void RemoveSelectedItem()
		{
			MathEquationMenuItemViewModel item = base._selectedItem as MathEquationMenuItemViewModel;
			if (item != null)
			{
				int num = base._listItems.IndexOf(item);
				base._listItems.RemoveAt(num);
				DesmosWebViewModel?.RemoveExpression(item.KeyMathExpression);
				this.ViewModelFocus();
			}
		}

		/// <summary>
		/// Sends focus to the init message when nothing is listed, otherwise defers to the base
		/// focus logic.
		/// </summary>
		public override void ViewModelFocus()
		{
			if (!Enumerable.Any<AbstractBaseMenuItemViewModel>(this._listItems))
			{
				InitMessageFocusCommand?.Execute(null);
				return;
			}
			base.ViewModelFocus();
		}

		/// <summary>
		/// Picks a braille file from Documents; an empty file adds nothing. A first line without
		/// the header needs a yes; a header naming another code needs a yes too. Example: with
		/// _brailleCode "X" and a first line of the header plus " Y", str2 trims to "Y", so the
		/// user is asked.
		/// </summary>
		public async Task OpenFileAsync()
		{
			string str = await this.FileDialogService.ShowFilePickerDialog(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), MessageResources.GetText05(), FileNameExtFilter.BRAILLE, null);
			if (!string.IsNullOrEmpty(str))
			{
				string[] strArrays = File.ReadAllLines(str);
				if (strArrays.Length != 0)
				{
					string str1 = strArrays[0];
					string str2 = str1.Replace(MessageResources.GetFileHeader(), string.Empty).Trim();
					if (!str1.StartsWith(MessageResources.GetFileHeader()))
					{
						if (!this.FileDialogService.ShowYesNoDialog(MessageResources.GetText36(), MessageResources.GetText38(), null, null, MessageBoxImage.None, MessageBoxResult.Yes))
						{
							return;
						}
					}
					else if (str2 != this._brailleCode && !this.FileDialogService.ShowYesNoDialog(string.Format(MessageResources.GetText41(), this._brailleCode, str2), MessageResources.GetText38(), null, null, MessageBoxImage.None, MessageBoxResult.Yes))
					{
						return;
					}
					// The header line goes through AddBrailleMaterials as well and is added only
					// if it passes the braille-material check.
					this.AddBrailleMaterials(strArrays);
				}
			}
		}

		/// <summary>
		/// Trims each line and skips blanks; the braille check looks at the untrimmed line, but the
		/// trimmed text is what gets added.
		/// </summary>
		public void AddBrailleMaterials(string[] lines)
		{
			foreach (string str in lines)
			{
				string str1 = str.Trim();
				if (!string.IsNullOrWhiteSpace(str1))
				{
					if (!BrailleUtils.IsBrailleMaterial(str))
					{
						continue;
					}
					this.AddExpression(str1);
				}
			}
		}

		/// <summary>
		/// Returns the selected text followed by its single Value after a separator; with no Value,
		/// it appends the joined Values list between two delimiters. Returns empty when nothing is
		/// selected or the text is empty.
		/// </summary>
		public string GetSelectedExpressionText()
		{
			MathEquationMenuItemViewModel item = base._selectedItem as MathEquationMenuItemViewModel;
			if (item != null && !string.IsNullOrEmpty(item.KeyMathExpression.Text))
			{
				string str = item.KeyMathExpression.Text;
				if (item.KeyMathExpression.Value != string.Empty)
				{
					str = item.KeyMathExpression.Text + ResourceStrings.GetString(-1188423873) + item.KeyMathExpression.Value;
				}
				else if (item.KeyMathExpression.Values != null && item.KeyMathExpression.Values.Count != 0)
				{
					string str1 = string.Join<object>(ResourceStrings.GetString(-1188429805), item.KeyMathExpression.Values);
					str = item.KeyMathExpression.Text + ResourceStrings.GetString(-1188429320) + str1 + ResourceStrings.GetString(-1188424497);
				}
				return str;
			}
			return string.Empty;
		}

		public void ValidateAndFocusSelected()
		{
			MathEquationMenuItemViewModel item = base._selectedItem as MathEquationMenuItemViewModel;
			if (item != null)
			{
				// The index is taken before any message box, and focus is queued with BeginInvoke
				// so it runs after the current dispatcher work ends.
				int num = base._listItems.IndexOf(item);
				if (item.KeyMathExpression.GetStatus().IsError())
				{
					this.FileDialogService.ShowGenericMessageBox(item.KeyMathExpression.GetErrorMessage());
				}
				CommonLib.Helpers.DispatcherHelper.Dispatcher.BeginInvoke(new Action(() => {
					base.ListItemsFocusCommand?.Execute(num);
				}), Array.Empty<object>());
			}
		}

		public void RefreshWebView()
		{
			this.DesmosWebViewModel?.RefreshExpressions();
			// Raises change notification after the web view model reloads its expressions.
			base.OnPropertyChanged(ResourceStrings.GetString(-1188429425));
		}

		/// <summary>
		/// Tells the web page whether at least one expression is valid, after IsSendCancelled may
		/// have asked the user. Example: one valid item gives "True", which is lower-cased to
		/// "true" before going into the script.
		/// </summary>
		public void SendValidityToWeb()
		{
			if (this.IsSendCancelled() || this.DesmosWebViewModel.ExecuteScriptCommand == null)
			{
				return;
			}
			string str = Enumerable.Any<MathEquationMenuItemViewModel>(Enumerable.OfType<MathEquationMenuItemViewModel>(base.ListItems), (item) => item.KeyMathExpression.GetStatus().IsValid()).ToString().ToLower();
			this.DesmosWebViewModel.ExecuteScriptCommand.Execute(ResourceStrings.GetString(-1188429409) + str + ResourceStrings.GetString(-1188428253));
		}

		/// <summary>
		/// Errors are checked before incomplete items, so the user sees one question at most; a no
		/// answer cancels the send.
		/// </summary>
		private bool IsSendCancelled()
		{
			IEnumerable<MathEquationMenuItemViewModel> items = Enumerable.OfType<MathEquationMenuItemViewModel>(base.ListItems);
			if (items != null)
			{
				string empty = string.Empty;
				if (Enumerable.Any<MathEquationMenuItemViewModel>(items, (item) => item.KeyMathExpression.GetStatus().IsError()))
				{
					empty = MessageResources.GetText19();
				}
				else if (Enumerable.Any<MathEquationMenuItemViewModel>(items, (item) => !item.KeyMathExpression.GetStatus().IsComplete()))
				{
					empty = MessageResources.GetText20();
				}
				if (!string.IsNullOrEmpty(empty) && !this.FileDialogService.ShowYesNoDialog(empty, MessageResources.GetText38(), null, null, MessageBoxImage.None, MessageBoxResult.Yes))
				{
					return true;
				}
			}
			return false;
		}

		public void OnNavigatedTo()
		{
		}

		public void OnNavigatedFrom()
		{
		}

		public void OnViewClosing()
		{
		}

		private static void Beep()
		{
			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// An invalid expression only beeps; a valid one is shown through DesmosWebViewModel.
		/// </summary>
		public void ShowSelectedExpression()
		{
			MathEquationMenuItemViewModel item = base._selectedItem as MathEquationMenuItemViewModel;
			if (item != null)
			{
				if (!item.KeyMathExpression.GetStatus().IsValid())
				{
					MathMenuViewModel.Beep();
					return;
				}
				else
				{
					this.DesmosWebViewModel.ShowExpression(item.KeyMathExpression);
				}
			}
		}

		/// <summary>
		/// Every item is removed from the web view model before the list is cleared, because
		/// clearing leaves no items to walk over.
		/// </summary>
		public void ClearAll()
		{
			foreach (MathEquationMenuItemViewModel item in Enumerable.OfType<MathEquationMenuItemViewModel>(this.ListItems))
			{
				this.DesmosWebViewModel.RemoveExpression(item.KeyMathExpression);
			}
			this._listItems.Clear();
		}

		/// <summary>
		/// Saves the list the way the export does (Alt+S and the menu's Save).
		/// </summary>
		public void SaveChanges()
		{
			_ = this.ExportAllAsync();
		}

		public void ShowGraphSettings()
		{
			this.FileDialogService.ShowDialog(typeof(GraphSettingsMenuViewModel), MessageResources.GetGraphSettingsTitle(), null, SizeToContent.Manual, WindowStartupLocation.CenterOwner, false, false);
		}

		/// <summary>
		/// Post-increment, so the first call returns "10" and the next returns "11".
		/// </summary>
		private string NextId()
		{
			return (this._nextId++).ToString();
		}

		public void Dispose()
		{
			this._registryWatcher?.Dispose();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Imports from a given path with the same header checks and prompts as OpenFileAsync.
		/// </summary>
		public async Task ImportFileAsync(string path)
		{
			NLogger.Debug(ResourceStrings.GetString(-1188429605) + path, ResourceStrings.GetString(-1188428936), 493);
			await Task.Delay(5000);
			string[] lines = await File.ReadAllLinesAsync(path);
			if (lines.Length != 0)
			{
				string str = lines[0];
				string str1 = str.Replace(MessageResources.GetFileHeader(), string.Empty).Trim();
				if (!str.StartsWith(MessageResources.GetFileHeader()))
				{
					if (!this.FileDialogService.ShowYesNoDialog(MessageResources.GetText36(), MessageResources.GetText38(), null, null, MessageBoxImage.None, MessageBoxResult.Yes))
					{
						return;
					}
				}
				else if (str1 != this._brailleCode && !this.FileDialogService.ShowYesNoDialog(string.Format(MessageResources.GetText41(), this._brailleCode, str1), MessageResources.GetText38(), null, null, MessageBoxImage.None, MessageBoxResult.Yes))
				{
					return;
				}
				this.AddBrailleMaterials(lines);
			}
		}

		/// <summary>
		/// When the list has items and the user agrees, they are exported first. The list is then
		/// cleared whatever the answer, and the import is queued.
		/// </summary>
		public async void ReplaceWithFile(string path)
		{
			if (Enumerable.Any<AbstractBaseMenuItemViewModel>(this._listItems) && this.FileDialogService.ShowYesNoDialog(MessageResources.GetText47(), MessageResources.GetText38(), null, null, MessageBoxImage.None, MessageBoxResult.Yes))
			{
				await this.ExportAllAsync();
			}
			this.ClearAll();
			this.QueueImport(path);
		}

		public void QueueImport(string path)
		{
			// Queued at Background priority, so it runs after pending higher-priority dispatcher
			// work; the please-wait dialog stays up while ImportFileAsync runs.
			CommonLib.Helpers.DispatcherHelper.Dispatcher.InvokeAsync(() =>
			{
				this.FileDialogService.ShowPleaseWaitDialog(MessageResources.GetText44(), () => this.ImportFileAsync(path));
			}, DispatcherPriority.Background);
		}

		/// <summary>
		/// The watcher may report from another thread, so the change is applied synchronously on
		/// the dispatcher; a null value falls back to the constructor's default code.
		/// </summary>
		private void OnRegistryValueChanged(object value)
		{
			CommonLib.Helpers.DispatcherHelper.Dispatcher.Invoke(() =>
			{
				this.SetBrailleCode(value?.ToString() ?? ResourceStrings.GetString(-1188423927));
				this.RefreshWebView();
			});
		}

		private void CheckLicense()
		{
			this.LicensingManager.DoLicenseCheck(false);
		}

		/// <summary>
		/// Builds the whole file text before asking for a path; cancelling the save dialog writes
		/// nothing. Any exception is logged and shown as a generic message, and on success a UI
		/// Automation notification names the saved file.
		/// </summary>
		public async Task ExportAllAsync()
		{
			try
			{
				// The header line has the form that OpenFileAsync and ImportFileAsync strip and
				// compare with _brailleCode.
				string text = MessageResources.GetFileHeader() + ResourceStrings.GetString(-1188423873) + this._brailleCode;
				StringBuilder stringBuilder = new StringBuilder().AppendLine(text);
				foreach (MathEquationMenuItemViewModel item in Enumerable.OfType<MathEquationMenuItemViewModel>(this.ListItems))
				{
					stringBuilder.AppendLine(item.KeyMathExpression.GetExpressionText());
				}
				string str = this.FileDialogService.ShowSaveFileDialog(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), MessageResources.GetText07(), MessageResources.GetText05(), FileNameExtFilter.BRAILLE);
				if (string.IsNullOrEmpty(str))
				{
					return;
				}
				await File.WriteAllTextAsync(str, stringBuilder.ToString());
				CommonLib.Helpers.UIAutomationHelper.RaiseNotification(string.Format(MessageResources.GetText17(), Path.GetFileName(str)), Application.Current.MainWindow, ResourceStrings.GetString(-1188428979));
			}
			catch (Exception exception)
			{
				NLogger.Error(ResourceStrings.GetString(-1188428946), exception, ResourceStrings.GetString(-1188428936), 332);
				this.FileDialogService.ShowGenericMessageBox(MessageResources.GetText15());
			}
		}
	}
}
