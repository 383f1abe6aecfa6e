// Stand-in for the WebView2 control and runtime, which can't run here: no renderer, the control is a read-only text box
// showing the loaded page's text, or the status and reason of a response that blocked it. Page* members do what a page's
// script would, each raising its event.
using System;using System.Collections.Generic;using System.Drawing;using System.IO;using System.Text.RegularExpressions;using System.Threading.Tasks;using System.Windows.Forms;
namespace Microsoft.Web.WebView2.Core{
public enum CoreWebView2WebResourceContext{All}
public class CoreWebView2ControllerOptions{public bool IsInPrivateModeEnabled{get;set;}}
public class CoreWebView2WebResourceRequest{public string Uri{get;internal set;}}
public class CoreWebView2WebResourceResponse{public int StatusCode{get;internal set;}public string ReasonPhrase{get;internal set;}}
public class CoreWebView2NewWindowRequestedEventArgs:EventArgs{public bool Handled{get;set;}}
public class CoreWebView2DownloadStartingEventArgs:EventArgs{public bool Cancel{get;set;}}
public class CoreWebView2NavigationStartingEventArgs:EventArgs{public string Uri{get;internal set;}public bool Cancel{get;set;}}
public class CoreWebView2WebResourceRequestedEventArgs:EventArgs{public CoreWebView2WebResourceRequest Request{get;internal set;}public CoreWebView2WebResourceResponse Response{get;set;}}
public class CoreWebView2WebMessageReceivedEventArgs:EventArgs{internal string message;public string Source{get;internal set;}public string TryGetWebMessageAsString(){return message;}}
public class CoreWebView2Settings{public bool IsPasswordAutosaveEnabled{get;set;}public bool IsGeneralAutofillEnabled{get;set;}public bool AreDevToolsEnabled{get;set;}public bool AreDefaultContextMenusEnabled{get;set;}public bool IsWebMessageEnabled{get;set;}=true;public bool IsBuiltInErrorPageEnabled{get;set;}}
public class CoreWebView2Environment{
public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder=null,string userDataFolder=null){Directory.CreateDirectory(userDataFolder);return Task.FromResult(new CoreWebView2Environment());}
public CoreWebView2ControllerOptions CreateCoreWebView2ControllerOptions(){return new CoreWebView2ControllerOptions();}
public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream content,int statusCode,string reasonPhrase,string headers){return new CoreWebView2WebResourceResponse{StatusCode=statusCode,ReasonPhrase=reasonPhrase};}}
public class CoreWebView2{readonly Control view;readonly List<string> filters=new List<string>();string source;internal CoreWebView2(Control control){view=control;}
public CoreWebView2Settings Settings{get;}=new CoreWebView2Settings();
public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;public event EventHandler<CoreWebView2DownloadStartingEventArgs> DownloadStarting;public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;
public void AddWebResourceRequestedFilter(string uri,CoreWebView2WebResourceContext resourceContext){filters.Add("^"+Regex.Escape(uri).Replace("\\*",".*")+"$");}
public void Navigate(string uri){var e=new CoreWebView2NavigationStartingEventArgs{Uri=uri};NavigationStarting?.Invoke(this,e);if(e.Cancel)return;var r=PageRequest(uri);source=uri;view.Text=r==null?File.ReadAllText(new Uri(uri).LocalPath):r.StatusCode+" "+r.ReasonPhrase;}
public void PagePostMessage(string message){if(Settings.IsWebMessageEnabled)WebMessageReceived?.Invoke(this,new CoreWebView2WebMessageReceivedEventArgs{Source=source,message=message});}
public bool PageOpenWindow(){var e=new CoreWebView2NewWindowRequestedEventArgs();NewWindowRequested?.Invoke(this,e);return!e.Handled;}
public bool PageDownload(){var e=new CoreWebView2DownloadStartingEventArgs();DownloadStarting?.Invoke(this,e);return!e.Cancel;}
/// <summary>Null when the request is allowed, else the response a handler set.</summary>
public CoreWebView2WebResourceResponse PageRequest(string uri){var e=new CoreWebView2WebResourceRequestedEventArgs{Request=new CoreWebView2WebResourceRequest{Uri=uri}};if(filters.Exists(f=>Regex.IsMatch(uri,f)))WebResourceRequested?.Invoke(this,e);return e.Response;}}}
namespace Microsoft.Web.WebView2.WinForms{
public class WebView2:TextBox{public WebView2(){Multiline=ReadOnly=true;}public Color DefaultBackgroundColor{get;set;}public Core.CoreWebView2 CoreWebView2{get;private set;}
public Task EnsureCoreWebView2Async(Core.CoreWebView2Environment environment,Core.CoreWebView2ControllerOptions controllerOptions){CoreWebView2=new Core.CoreWebView2(this);return Task.CompletedTask;}}}
