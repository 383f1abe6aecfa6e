// Stand-in for WebView2 off Windows: no renderer; the Page* members act for the page.
using System;using System.IO;using System.Threading.Tasks;
namespace Microsoft.Web.WebView2.Core{
public enum CoreWebView2WebResourceContext{All}
public class CoreWebView2ControllerOptions{public bool IsInPrivateModeEnabled;}
public class CoreWebView2WebResourceRequest{public string Uri;}
public class CoreWebView2WebResourceResponse{public int StatusCode;public string ReasonPhrase;}
public class CoreWebView2EventArgs{public bool Handled,Cancel;public string Uri,Source;internal string message;public CoreWebView2WebResourceRequest Request;public CoreWebView2WebResourceResponse Response;public string TryGetWebMessageAsString()=>message;}
public class CoreWebView2Settings{public bool IsPasswordAutosaveEnabled,IsGeneralAutofillEnabled,AreDevToolsEnabled,AreDefaultContextMenusEnabled,IsWebMessageEnabled=true,IsBuiltInErrorPageEnabled;}
public class CoreWebView2Environment{
public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder,string userDataFolder){Directory.CreateDirectory(userDataFolder);return Task.FromResult(new CoreWebView2Environment());}
public CoreWebView2ControllerOptions CreateCoreWebView2ControllerOptions()=>new CoreWebView2ControllerOptions();
/// <summary>
/// Content and headers are ignored here, so a response carries only its status code and reason
/// phrase, unlike WebView2, which serves the given stream with those headers.
/// </summary>
public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream content,int statusCode,string reasonPhrase,string headers)=>new CoreWebView2WebResourceResponse{StatusCode=statusCode,ReasonPhrase=reasonPhrase};}
public class CoreWebView2{internal WinForms.WebView2 view;string filter,source;public CoreWebView2Settings Settings=new CoreWebView2Settings();
public event EventHandler<CoreWebView2EventArgs> NewWindowRequested,DownloadStarting,NavigationStarting,WebResourceRequested,WebMessageReceived;
CoreWebView2EventArgs Raise(EventHandler<CoreWebView2EventArgs> handler,CoreWebView2EventArgs args){handler?.Invoke(this,args);return args;}
/// <summary>
/// Only the last filter is kept, as a prefix with its trailing asterisks cut off, and the context
/// is ignored; WebView2 keeps every filter that is added.
/// </summary>
public void AddWebResourceRequestedFilter(string uri,CoreWebView2WebResourceContext resourceContext)=>filter=uri.TrimEnd('*');
public void Navigate(string uri){if(Raise(NavigationStarting,new CoreWebView2EventArgs{Uri=uri}).Cancel)return;var r=PageRequest(uri);source=uri;view.Text=r==null?File.ReadAllText(new Uri(uri).LocalPath):r.StatusCode+" "+r.ReasonPhrase;}
public void PagePostMessage(string message){if(Settings.IsWebMessageEnabled)Raise(WebMessageReceived,new CoreWebView2EventArgs{Source=source,message=message});}
public bool PageOpenWindow()=>!Raise(NewWindowRequested,new CoreWebView2EventArgs()).Handled;
public bool PageDownload()=>!Raise(DownloadStarting,new CoreWebView2EventArgs()).Cancel;
public CoreWebView2WebResourceResponse PageRequest(string uri)=>filter!=null&&uri.StartsWith(filter)?Raise(WebResourceRequested,new CoreWebView2EventArgs{Request=new CoreWebView2WebResourceRequest{Uri=uri}}).Response:null;}}
namespace Microsoft.Web.WebView2.WinForms{
public class WebView2:System.Windows.Forms.Label{public System.Drawing.Color DefaultBackgroundColor;public Core.CoreWebView2 CoreWebView2{get;private set;}
public Task EnsureCoreWebView2Async(Core.CoreWebView2Environment environment,Core.CoreWebView2ControllerOptions controllerOptions){CoreWebView2=new Core.CoreWebView2{view=this};return Task.CompletedTask;}}}
