/*
 * Hosts a book page in WebView2 and connects it to a BookReaderViewModel. On load it gives the
 * view model commands for running script and loading HTML; on unload it clears those commands and
 * deletes the temp HTML file. Messages posted by the page are compared with two fixed strings that
 * turn the page back or forward, and any other message goes to the view model's EvaluateScript.
 * HTML is loaded with NavigateToString first and falls back to a temp file with a fixed name when
 * that throws.
 */
using System;
using System.IO;
using System.Windows;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Microsoft.Web.WebView2.Core;

namespace App.Bookshelf;

public sealed class ScriptWebView : CommonLib.Views.WebView
{
	public ScriptWebView()
	{
		// This handler is removed in OnUnloaded, so later DataContext changes no longer run the
		// WebView2 setup below.
		DataContextChanged += OnDataContextChanged;
	}

	private BookReaderViewModel VM => DataContext as BookReaderViewModel;

	protected override void OnLoaded(object sender, RoutedEventArgs e)
	{
		base.OnLoaded(sender, e);
		if (VM == null)
		{
			return;
		}
		// Commands are set only if the DataContext is already a BookReaderViewModel at load time;
		// OnDataContextChanged does not set them.
		VM.ExecuteScriptCommand = new CommonLib.Utils.DelegateCommand(ExecuteScript, null);
		VM.LoadHtmlCommand = new CommonLib.Utils.DelegateCommand(LoadHtml, null);
	}

	protected override void OnUnloaded(object sender, RoutedEventArgs e)
	{
		base.OnUnloaded(sender, e);
		DataContextChanged -= OnDataContextChanged;
		ClearCommands();
		// Null makes DeleteTempFile use the same fixed temp path that NavigateToTempFile writes
		// to.
		DeleteTempFile(null);
	}

	private async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		try
		{
			// Setup runs once: when CoreWebView2 already exists, this block is skipped.
			if (_webView != null && _webView.CoreWebView2 == null)
			{
				await _webView.EnsureCoreWebView2Async();
				if (_webView.CoreWebView2 != null)
				{
					_webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
				}
			}
		}
		catch (Exception exception)
		{
			NLogger.Error(StringResources.bfz(21339562), exception);
		}
		// This sits outside the try, so it runs even when WebView2 setup threw; CloseAfterError is
		// passed in as the callback.
		VM?.ShowLicenseCheckDialog(CloseAfterError);
	}

	private void ClearCommands()
	{
		if (VM == null)
		{
			return;
		}
		VM.ExecuteScriptCommand = null;
		VM.LoadHtmlCommand = null;
		VM.FocusCommand = null;
	}

	protected override async void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
	{
		if (e.IsSuccess)
		{
			// Failed navigations inject no script.
			await LoadJavascriptToPage(UiStrings.cez());
		}
	}

	protected override void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
	{
		string text = e.WebMessageAsJson;
		// A fixed substring is removed from the JSON form before the comparisons below, so the
		// fixed strings are matched against the stripped text.
		text = text.Replace(StringResources.bfz(21315337), string.Empty);
		NLogger.Debug(StringResources.bfz(21338671) + text);
		if (text == StringResources.bfz(21338826))
		{
			VM?.NavigateBookAsync(BookNavigationType.PAGE_PREVIOUS);
		}
		else if (text == StringResources.bfz(21338782))
		{
			VM?.NavigateBookAsync(BookNavigationType.PAGE_NEXT);
		}
		else
		{
			// Any message other than the two page-turn strings is passed on unchanged.
			VM?.EvaluateScript(text);
		}
	}

	private bool TryNavigateToString(string text)
	{
		try
		{
			// A throw is logged and turned into false, so LoadHtml can retry through the temp
			// file.
			_webView.NavigateToString(text);
		}
		catch (Exception ex)
		{
			NLogger.Error(ex.Message);
			return false;
		}
		return true;
	}

	private void NavigateToTempFile(string htmlContent)
	{
		string text = Path.Combine(Path.GetTempPath(), StringResources.bfz(21338962));
		// Any earlier copy is removed first; if writing or setting Source fails, the file is
		// deleted again so that no partial file is left.
		DeleteTempFile(text);
		try
		{
			File.WriteAllText(text, htmlContent);
			_webView.Source = new Uri(text);
		}
		catch (Exception ex)
		{
			NLogger.Error(StringResources.bfz(21338997), ex);
			DeleteTempFile(text);
		}
	}

	private static void DeleteTempFile(string filePath)
	{
		try
		{
			if (string.IsNullOrEmpty(filePath))
			{
				filePath = Path.Combine(Path.GetTempPath(), StringResources.bfz(21338962));
			}
			// A failed delete is only logged as a warning, so callers never see an exception from
			// here.
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}
		}
		catch (Exception ex)
		{
			NLogger.Warn(StringResources.bfz(21338906) + filePath + StringResources.bfz(21304801) + ex.Message);
		}
	}

	private void CloseAfterError()
	{
		NLogger.Error(StringResources.bfz(21338943));
		CloseWebView2();
	}

	private async void ExecuteScript(object parameter)
	{
		if (parameter is string text)
		{
			await LoadJavascriptToPage(text);
		}
	}

	private void LoadHtml(object parameter)
	{
		// Parameters that are not strings are ignored.
		if (parameter is string text && !TryNavigateToString(text))
		{
			NavigateToTempFile(text);
		}
	}
}
