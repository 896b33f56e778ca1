using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// Debug tool (console command "lottie"): opens a Lottie animation file (JSON) and shows the
    /// header data the animation players read: name, size, frame rate, in/out frames and length.
    /// The client has no Lottie renderer, so the animation itself is not played.
    /// </summary>
    public class LottiePreviewWindow : Window
    {
        private readonly TextBox _details = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

        public LottiePreviewWindow()
        {
            Title = "Lottie";
            Width = 480;
            Height = 320;

            var open = new Button { Content = "Open...", Margin = new Thickness(4) };
            open.Click += (s, e) => OpenFile();
            var panel = new DockPanel();
            DockPanel.SetDock(open, Dock.Top);
            panel.Children.Add(open);
            panel.Children.Add(_details);
            Content = panel;
        }

        private void OpenFile()
        {
            var dialog = new OpenFileDialog { Filter = "Lottie (*.json)|*.json" };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            try
            {
                var json = JObject.Parse(File.ReadAllText(dialog.FileName));
                var frameRate = (double?)json["fr"] ?? 0;
                var inPoint = (double?)json["ip"] ?? 0;
                var outPoint = (double?)json["op"] ?? 0;
                _details.Text = string.Join(Environment.NewLine,
                    dialog.FileName,
                    $"nm: {json["nm"]}  v: {json["v"]}",
                    $"w x h: {json["w"]} x {json["h"]}",
                    $"fr: {frameRate}  ip: {inPoint}  op: {outPoint}",
                    $"length: {(frameRate > 0 ? (outPoint - inPoint) / frameRate : 0):0.###} s",
                    $"layers: {(json["layers"] as JArray)?.Count ?? 0}  assets: {(json["assets"] as JArray)?.Count ?? 0}");
            }
            catch (Exception ex)
            {
                _details.Text = ex.Message;
            }
        }
    }
}
