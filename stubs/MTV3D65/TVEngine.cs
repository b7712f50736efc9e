// A stand-in for the MTV3D65 engine: it draws each mesh as an outline into a window and logs
// what a real device would be asked for.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MTV3D65
{
    public class TVEngine
    {
        private bool displayFPS;
        private int frames, fps;
        private readonly Stopwatch second = new Stopwatch();

        // A new log each start.
        public void SetDebugFile(string path)
        {
            EngineState.DebugFile = EngineState.LocalPath(path);
            File.WriteAllText(EngineState.DebugFile, "");
        }

        // The stand-in has no key scheme: no key is accepted, and it goes on unlicensed.
        public void SetBetaKey(string user, string key)
        {
            EngineState.Log("Beta key for user \"" + user + "\" refused: running unlicensed");
        }

        public void Init3DWindowed(IntPtr handle, bool unused)
        {
            EngineState.StartDrawing(Control.FromHandle(handle), "windowed");
        }

        /// <summary>
        /// Here fullscreen is only a borderless window of the given size placed at the screen's
        /// top-left corner. The bit depth, depth buffer and unnamed flags are ignored and the
        /// display mode is left as it was, whereas the engine sets up a fullscreen Direct3D device.
        /// </summary>
        public void Init3DFullscreen(int width, int height, int bits, bool unused1, bool unused2,
            CONST_TV_DEPTHBUFFERFORMAT depthBuffer, float unused3)
        {
            Form screen = new Form();
            screen.FormBorderStyle = FormBorderStyle.None;
            screen.StartPosition = FormStartPosition.Manual;
            screen.Location = Point.Empty;
            screen.ClientSize = new Size(width, height);
            screen.Show();
            screen.Activate();
            EngineState.StartDrawing(screen, "fullscreen");
        }

        public void SetAngleSystem(CONST_TV_ANGLE system)
        {
            EngineState.Degrees = system == CONST_TV_ANGLE.TV_ANGLE_DEGREE;
        }

        public void SetFPUPrecision(bool precise)
        {
        }

        public void SetSearchDirectory(string directory)
        {
            EngineState.SearchDirectory = Path.Combine(Application.StartupPath, EngineState.LocalPath(directory));
        }

        public void DisplayFPS(bool display)
        {
            displayFPS = display;
        }

        public void SetVSync(bool enabled)
        {
            EngineState.Log("V-Sync " + (enabled ? "on" : "off"));
        }

        public void SetAntialiasing(bool enabled, CONST_TV_MULTISAMPLE_TYPE samples)
        {
            EngineState.Log("Antialiasing " + (enabled ? "on" : "off") + ", " + (int)samples + " samples");
        }

        public void SetCamera(TVCamera camera)
        {
            EngineState.Camera = camera;
        }

        public void Clear()
        {
            EngineState.Canvas.Clear(Color.Black);
        }

        public void RenderToScreen()
        {
            frames++;
            if (!second.IsRunning || second.ElapsedMilliseconds >= 1000)
            {
                fps = frames;
                frames = 0;
                second.Restart();
            }
            if (displayFPS)
            {
                EngineState.Canvas.DrawString("FPS: " + fps, SystemFonts.DefaultFont, Brushes.Yellow, 4, 4);
            }
            // The window may have been closed during this frame.
            if (!EngineState.Target.IsDisposed)
            {
                using (Graphics screen = EngineState.Target.CreateGraphics())
                {
                    screen.DrawImageUnscaled(EngineState.Frame, 0, 0);
                }
            }
        }
    }
}
