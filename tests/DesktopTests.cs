/*
 * Drives the Desktop window with xUnit through the WebView2 stub. Run shows the main window, pumps
 * messages and then runs the test, while a 50 ms timer hands every other open window to a callback
 * and closes it. Tests act as the page through the stub's Page* members and check the view's Text,
 * which the stub fills with the loaded file or a response status.
 */
using Microsoft.Web.WebView2.WinForms;using System;using System.IO;using System.Linq;using System.Windows.Forms;using Xunit;
public class DesktopTests{
static WebView2 View(Form form)=>(WebView2)form.Controls[0];
static string Page(string file)=>new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,file)).AbsoluteUri;
/// <summary>
/// Processes queued window messages for one second, so that timer ticks and posted work get to run.
/// </summary>
static void Pump(){for(var end=DateTime.Now.AddSeconds(1);DateTime.Now<end;)Application.DoEvents();}
// Shows the main window as Main does; each other window is handed to opened, then closed.
static void Run(Action<Desktop> test,Action<Form> opened=null){var main=new Desktop(false);var timer=new Timer{Interval=50};timer.Tick+=(s,e)=>{foreach(var form in Application.OpenForms.Cast<Form>().Where(f=>f!=main).ToList()){opened?.Invoke(form);form.Close();}};
// Disposing every remaining form keeps the windows of one test out of the next.
try{timer.Start();main.Show();Pump();test(main);}finally{timer.Dispose();foreach(var form in Application.OpenForms.Cast<Form>().ToList())form.Dispose();}}
[Fact]public void StartShowsMainPageOrClosesOnFailedSetup(){Run(main=>Assert.Contains("postMessage('offline')",View(main).Text));
// Points XDG_DATA_HOME at a newly created temporary file instead of a folder; the second run then
// expects the main window to be disposed and the window shown in its place to be captioned
// DotoWallet.
string caption=null;Environment.SetEnvironmentVariable("XDG_DATA_HOME",Path.GetTempFileName());
try{Run(main=>Assert.True(main.IsDisposed),box=>caption=box.Text);}finally{Environment.SetEnvironmentVariable("XDG_DATA_HOME",null);}Assert.Equal("DotoWallet",caption);}
[Fact]public void OfflineMessageOpensModalOfflineWindow(){var opened="";
// This handler is added last, so it clears any cancel set before it and the offline page really
// loads before its own offline post.
Run(main=>{var core=View(main).CoreWebView2;core.PagePostMessage("offline");Pump();core.PagePostMessage("other");core.NavigationStarting+=(s,e)=>e.Cancel=false;core.Navigate(Page("DotoWallet-Offline.html"));core.PagePostMessage("offline");Pump();},
dialog=>{View(dialog).CoreWebView2.PagePostMessage("offline");Application.DoEvents();opened+=dialog.Modal&&View(dialog).Text.Contains("offline view");});
// String += bool appends True or False, so the result is True only if exactly one window was
// handed over and it was modal and showing the offline view.
Assert.Equal("True",opened);}
/// <summary>
/// A page inside the folder gets no answer from the handler, while a subfolder file and a localhost
/// address get 403 Blocked; new windows, downloads and navigation away are refused, so the page
/// text stays unchanged.
/// </summary>
[Fact]public void HandlersKeepBrowserInFolder()=>Run(main=>{var core=View(main).CoreWebView2;var page=View(main).Text;Assert.Null(core.PageRequest(Page("index.html")));
foreach(var uri in new[]{Page("sub/a.js"),"http://localhost/a.js"}){var response=core.PageRequest(uri);Assert.Equal("403 Blocked",response.StatusCode+" "+response.ReasonPhrase);}
Assert.False(core.PageOpenWindow()||core.PageDownload());core.Navigate("http://localhost/");Assert.Equal(page,View(main).Text);});}
