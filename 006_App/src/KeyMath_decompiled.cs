/*
 * Pushes graph settings into an editor as formatted script commands, saves them to the shared
 * application settings, and holds the main window's view model plus a few plain data records.
 * GraphSettingsService gets its editor from ApplyAllSettings, and every later script goes to that
 * editor. GetOption, TrySetBoundary and ApplyAllSettings treat the four boundary kinds as one JSON
 * record that is loaded, edited and saved as a whole. LicensedMainViewModel listens to the graph
 * panel's status text, splits it into materials and passes them to the math menu on the
 * dispatcher.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using App.GraphSettings;
using Zaltaria.NLogger;
using Newtonsoft.Json;

/// <summary>
/// JSON payload with "format" and "clip" keys; Clip is left null unless set.
/// </summary>
public sealed class ExportOptions
{
	private string format;

	private ClipRegion clip;

	[JsonProperty("format")]
	public string Format
	{
		get
		{
			return format;
		}
		set
		{
			format = value;
		}
	}

	[JsonProperty("clip")]
	public ClipRegion Clip
	{
		get
		{
			return clip;
		}
		set
		{
			clip = value;
		}
	}
}

internal sealed class GraphSettingsService : IMapInteractionManager
{
	/// <summary>
	/// Holds whatever the dialog's confirm command passes, so PromptForValue can return it after
	/// ShowDialog.
	/// </summary>
	private sealed class DialogResultCapture
	{
		public object result;

		internal void SetResult(object value)
		{
			result = value;
		}
	}

	private sealed class SettingWriteContext
	{
		public ValueDescriptor descriptor;

		public object value;

		/// <summary>
		/// The key is the kind's enum name, the same key GetOption reads for kinds after
		/// BottomBoundary, and Save runs after each write.
		/// </summary>
		internal void PersistSetting()
		{
			KeyMath.Properties.Settings.GetSharedInstance()[descriptor.GetKind().ToString()] = value;
			KeyMath.Properties.Settings.GetSharedInstance().Save();
		}
	}

	private sealed class GraphBoundariesContext
	{
		public string json;

		internal void PersistBoundaries()
		{
			KeyMath.Properties.Settings.GetSharedInstance().GraphBoundaries = json;
			KeyMath.Properties.Settings.GetSharedInstance().Save();
		}
	}

	private readonly FileManagerLib.Services.Interface.IFileManagerDialogService dialogService;

	/// <summary>
	/// Stays null until ApplyAllSettings runs and is kept for later TrySetValue and TrySetBoundary
	/// calls.
	/// </summary>
	private KEYMAPEditViewModel graphEditor;

	public GraphSettingsService(FileManagerLib.Services.Interface.IFileManagerDialogService dialogService)
	{
		this.dialogService = dialogService;
	}

	public void ApplyAllSettings(KEYMAPEditViewModel editor)
	{
		graphEditor = editor;
		// GetOption returns the same bounds record for every boundary kind, so four boundary kinds
		// yield one script, sent with the label of the first such kind in enum order.
		bool boundariesSent = false;
		foreach (GraphOption item in Enum.GetValues(typeof(GraphOption)).Cast<GraphOption>())
		{
			ValueDescriptor descriptor = SettingDescriptorFactory.CreateDescriptor(item);
			object obj = GetOption(item);
			if (obj is GraphBounds boundaries)
			{
				if (!boundariesSent)
				{
					string value = JsonConvert.SerializeObject(boundaries);
					ExecuteScript(descriptor.GetLabel(), value);
					boundariesSent = true;
				}
			}
			else
			{
				// Values here were just read from the settings store, so they are only sent to the
				// editor and not written back.
				TrySetValue(descriptor, obj, persist: false);
			}
		}
	}

	public bool TrySetValue(ValueDescriptor descriptor, object value, bool persist = true)
	{
		SettingWriteContext context = new SettingWriteContext();
		context.descriptor = descriptor;
		context.value = value;
		string text = context.value?.ToString();
		// A null value gives null text, so an error is logged and false is returned before any
		// script or save.
		if (text == null)
		{
			text = $"{ResourceStrings.GetString(-1188423657)}{context.value}";
			NLogger.Error(text, null, ResourceStrings.GetString(-1188423227));
			return false;
		}
		if (context.value is bool)
		{
			// bool.ToString gives "True" or "False"; the script receives "true" or "false".
			text = text.ToLower();
		}
		ExecuteScript(context.descriptor.GetLabel(), text);
		if (persist)
		{
			// Invoke runs the save on the application's dispatcher and waits for it. With no
			// current Application nothing is saved, but true is still returned.
			Application.Current?.Dispatcher.Invoke(context.PersistSetting);
		}
		return true;
	}

	public bool TrySetBoundary(ValueDescriptor descriptor, double value)
	{
		GraphBoundariesContext context = new GraphBoundariesContext();
		// Only one edge changes; other edges keep their stored values, and kinds outside the four
		// boundaries change nothing.
		GraphBounds boundaries = LoadBoundaries();
		switch (descriptor.GetKind())
		{
		case GraphOption.LeftBoundary:
			boundaries.Left = value;
			break;
		case GraphOption.RightBoundary:
			boundaries.Right = value;
			break;
		case GraphOption.TopBoundary:
			boundaries.Top = value;
			break;
		case GraphOption.BottomBoundary:
			boundaries.Bottom = value;
			break;
		}
		// Requires a strictly positive width and height. For example Left 5 and Right 5 returns
		// false with nothing sent or saved. From the all-zero fallback, a single edge change still
		// leaves Bottom equal to Top, so it is rejected.
		if (boundaries.Left >= boundaries.Right || boundaries.Bottom >= boundaries.Top)
		{
			return false;
		}
		context.json = JsonConvert.SerializeObject(boundaries);
		// The whole record is sent, not just the changed edge.
		ExecuteScript(descriptor.GetLabel(), context.json);
		Application.Current?.Dispatcher.Invoke(context.PersistBoundaries);
		return true;
	}

	private void ExecuteScript(string template, string value)
	{
		// The label is a format template with the value in {0}. Scripts are dropped until
		// ApplyAllSettings has set an editor.
		string text = string.Format(template, value);
		graphEditor?.ExecuteScriptCommand?.Execute(text);
	}

	public object GetOption(GraphOption kind)
	{
		// The boundary kinds, up to BottomBoundary, all share the one boundaries record; later
		// kinds read a setting named after the kind.
		if (kind > GraphOption.BottomBoundary)
		{
			return KeyMath.Properties.Settings.GetSharedInstance()[kind.ToString()];
		}
		return LoadBoundaries();
	}

	/// <summary>
	/// Returns the captured value as it stands when ShowDialog returns, or null if the confirm
	/// command never ran; currentValue null becomes empty text.
	/// </summary>
	public object PromptForValue(string title, string currentValue)
	{
		DialogResultCapture capture = new DialogResultCapture();
		capture.result = null;
		// A null can-execute function is passed.
		CommonLib.Utils.DelegateCommand submitCommand = new CommonLib.Utils.DelegateCommand(capture.SetResult, (Func<bool>)null);
		CommonLib.Models.NavigationParameters parameters = new CommonLib.Models.NavigationParameters
		{
			{
				CommonLib.ViewModels.GenericTextEntryItemViewModel.ConfirmParam,
				submitCommand
			},
			{
				CommonLib.ViewModels.GenericTextEntryItemViewModel.WindowTitleParam,
				title
			},
			{
				CommonLib.ViewModels.GenericTextEntryItemViewModel.TextContentParam,
				currentValue ?? string.Empty
			}
		};
		dialogService.ShowDialog(typeof(CommonLib.ViewModels.GenericTextEntryItemViewModel), title, parameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner, false, false);
		return capture.result;
	}

	private static GraphBounds LoadBoundaries()
	{
		// A null deserialization result becomes an all-zero record, which TrySetBoundary rejects
		// until width and height are both positive.
		return JsonConvert.DeserializeObject<GraphBounds>(KeyMath.Properties.Settings.GetSharedInstance().GraphBoundaries) ?? new GraphBounds(0.0, 0.0, 0.0, 0.0);
	}
}

public sealed class LicensedMainViewModel : CommonLib.ViewModels.AbstractBaseMainWindowViewModel, IDisposable
{
	private sealed class StatusTextContext
	{
		public string text;

		public LicensedMainViewModel owner;

		/// <summary>
		/// StringSplitOptions.None keeps empty pieces, so separators next to each other add empty
		/// materials.
		/// </summary>
		internal void SplitAndApply()
		{
			string[] materials = text.Split(ResourceStrings.GetString(-1188429735), StringSplitOptions.None);
			owner.KeyMathMainViewModel.AddBrailleMaterials(materials);
		}
	}

	private readonly MathMenuViewModel mathMenuViewModel;

	private readonly IGraphPanel graphPanel;

	private readonly LicensingLib.Services.Interfaces.ILicensingManager licensingManager;

	/// <summary>
	/// The delegate is kept so Dispose removes the very instance that was added.
	/// </summary>
	private Action<string> statusChangedHandler;

	public MathMenuViewModel KeyMathMainViewModel => mathMenuViewModel;

	public LicensedMainViewModel(MathMenuViewModel mathMenuViewModel, CommonLib.Services.Interfaces.INavigationService navigationService, FileManagerLib.Services.Interface.IFileManagerDialogService fileDialogService, IMathBrailleTranslator brailleTranslator, WebDriverLib.Services.Interfaces.IMathProviderService mathProviderService, IMapInteractionManager graphSettingsService, IGraphPanel graphPanel, LicensingLib.Services.Interfaces.ILicensingManager licensingManager)
		: base(navigationService)
	{
		this.licensingManager = licensingManager;
		this.mathMenuViewModel = mathMenuViewModel;
		_viewModel = KeyMathMainViewModel;
		this.graphPanel = graphPanel;
		// Subscribing happens before StartStatusListener so early status changes are not missed.
		SubscribeToGraphPanel();
	}

	private void SubscribeToGraphPanel()
	{
		statusChangedHandler = OnGraphPanelStatusChanged;
		graphPanel.StatusChanged += statusChangedHandler;
		graphPanel.StartStatusListener();
	}

	public void StartLicensingCheck()
	{
		// Runs on the thread pool and is not awaited; the method returns at once.
		Task.Run(InitializeLicensing);
	}

	public void Dispose()
	{
		// Unsubscribing happens only once; the field is cleared so a second Dispose skips it.
		if (statusChangedHandler != null)
		{
			graphPanel.StatusChanged -= statusChangedHandler;
			statusChangedHandler = null;
		}
		KeyMathMainViewModel?.Dispose();
		GC.SuppressFinalize(this);
	}

	private void OnGraphPanelStatusChanged(string text)
	{
		StatusTextContext context = new StatusTextContext();
		context.owner = this;
		context.text = text;
		// BeginInvoke queues the split-and-add on the dispatcher without waiting, so the thread
		// raising StatusChanged is not held.
		CommonLib.Helpers.DispatcherHelper.Dispatcher.BeginInvoke(new Action(context.SplitAndApply));
	}

	private void InitializeLicensing()
	{
		licensingManager.InitializeLicensingManager(false);
	}
}

/// <summary>
/// JSON clip area where null coordinates serialize as null; Scale starts at 1 when not set.
/// </summary>
public sealed class ClipRegion
{
	private int? x;

	private int? y;

	private int? width;

	private int? height;

	private int scale = 1;

	[JsonProperty("x")]
	public int? X
	{
		get
		{
			return x;
		}
		set
		{
			x = value;
		}
	}

	[JsonProperty("y")]
	public int? Y
	{
		get
		{
			return y;
		}
		set
		{
			y = value;
		}
	}

	[JsonProperty("width")]
	public int? Width
	{
		get
		{
			return width;
		}
		set
		{
			width = value;
		}
	}

	[JsonProperty("height")]
	public int? Height
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	[JsonProperty("scale")]
	public int Scale
	{
		get
		{
			return scale;
		}
		set
		{
			scale = value;
		}
	}
}

/// <summary>
/// Has no JsonProperty attributes, so any JSON uses the property names Min and Max.
/// </summary>
public sealed class StringRange
{
	private string min;

	private string max;

	public string Min
	{
		get
		{
			return min;
		}
		set
		{
			min = value;
		}
	}

	public string Max
	{
		get
		{
			return max;
		}
		set
		{
			max = value;
		}
	}
}
