/*
 * Hosts a local HTML page in a WebView2 browser that fills the window, in a main mode or an
 * offline mode. Once the window is shown, it loads the page from the application folder, using a
 * separate profile folder for each mode, and private mode when offline. Its handlers block new
 * windows, downloads, navigation away from the page and any request outside that folder. In main
 * mode, the message "offline" from the page opens an offline window as a modal dialog.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
/// <summary>
/// Browser setup is attached to Shown, so it starts only once the window first appears.
/// </summary>
internal class Desktop:Form{readonly bool recovery;readonly WebView2 view=new WebView2();public Desktop(bool offline){recovery=offline;Text=offline?"DotoWallet | Offline":"DotoWallet";Width=offline?860:980;Height=800;MinimumSize=new Size(400,540);StartPosition=FormStartPosition.CenterScreen;BackColor=Color.FromArgb(8,17,21);view.DefaultBackgroundColor=BackColor;view.Dock=DockStyle.Fill;Controls.Add(view);Shown+=Init;}
/// <summary>
/// Each await can finish after the window has closed, so setup stops there rather than use a
/// disposed control.
/// </summary>
private async void Init(object sender,EventArgs args){try{var root=AppDomain.CurrentDomain.BaseDirectory;var page=new Uri(Path.Combine(root,recovery?"DotoWallet-Offline.html":"index.html"));var data=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"DotoWallet",recovery?"Offline":"Book");var env=await CoreWebView2Environment.CreateAsync(null,data);if(IsDisposed)return;var options=env.CreateCoreWebView2ControllerOptions();options.IsInPrivateModeEnabled=recovery;await view.EnsureCoreWebView2Async(env,options);if(IsDisposed)return;var core=view.CoreWebView2;core.Settings.IsPasswordAutosaveEnabled=core.Settings.IsGeneralAutofillEnabled=core.Settings.AreDevToolsEnabled=core.Settings.AreDefaultContextMenusEnabled=false;core.Settings.IsWebMessageEnabled=!recovery;core.Settings.IsBuiltInErrorPageEnabled=false;
// A request passes only when it is a non-UNC file whose folder equals the root without its
// trailing directory separator. For root "C:\App\", "C:\App\a.js" passes, while "C:\App\sub\a.js" gets a
// 403.
core.NewWindowRequested+=(s,e)=>e.Handled=true;core.DownloadStarting+=(s,e)=>e.Cancel=true;core.NavigationStarting+=(s,e)=>e.Cancel=e.Uri!=page.AbsoluteUri;core.AddWebResourceRequestedFilter("*",CoreWebView2WebResourceContext.All);core.WebResourceRequested+=(s,e)=>{Uri u;bool local=Uri.TryCreate(e.Request.Uri,UriKind.Absolute,out u)&&u.IsFile&&!u.IsUnc&&string.Equals(Path.GetDirectoryName(u.LocalPath),root.TrimEnd(Path.DirectorySeparatorChar),StringComparison.OrdinalIgnoreCase);if(!local)e.Response=env.CreateWebResourceResponse(null,403,"Blocked","");};
// BeginInvoke lets this handler return before the dialog's modal loop starts. Any failure during
// setup shows the message and closes the window.
if(!recovery)core.WebMessageReceived+=(s,e)=>{if(e.Source==page.AbsoluteUri&&e.TryGetWebMessageAsString()=="offline")BeginInvoke(new Action(()=>{using(var offline=new Desktop(true))offline.ShowDialog(this);}));};core.Navigate(page.AbsoluteUri);}catch{MessageBox.Show("DotoWallet could not start. Extract the complete ZIP and check Microsoft Edge WebView2 Runtime.","DotoWallet");Close();}}
/// <summary>
/// The first window starts in main mode.
/// </summary>
[STAThread]static void Main(){Application.EnableVisualStyles();Application.Run(new Desktop(false));}
}
