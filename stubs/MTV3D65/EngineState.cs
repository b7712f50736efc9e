// A stand-in for the MTV3D65 engine: the state that all of its objects share, and the
// projection through the current camera.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MTV3D65
{
    static class EngineState
    {
        public static string DebugFile;
        public static string SearchDirectory = Application.StartupPath;
        public static bool Degrees;
        public static float FieldOfView = 60f;
        public static TVCamera Camera;

        // The frame is drawn into Frame through Canvas, then shown in Target.
        public static Control Target;
        public static Bitmap Frame;
        public static Graphics Canvas;
        public static bool RenderingToSurface;

        public static readonly Dictionary<string, int> Textures = new Dictionary<string, int>();

        public static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static void Log(string line)
        {
            if (DebugFile != null)
            {
                File.AppendAllText(DebugFile, line + Environment.NewLine);
            }
        }

        // Relative names resolve against the search directory; a missing file is only logged.
        public static void Find(string file)
        {
            string path = Path.GetFullPath(Path.Combine(SearchDirectory, LocalPath(file)));
            if (!File.Exists(path))
            {
                Log("File not found: " + path);
            }
        }

        public static void StartDrawing(Control target, string mode)
        {
            Target = target;
            Frame = new Bitmap(target.ClientSize.Width, target.ClientSize.Height);
            Canvas = Graphics.FromImage(Frame);
            Log("Started " + mode + " at " + Frame.Width + "x" + Frame.Height);
        }

        // Pixels per unit of view-space x or y at depth 1.
        public static float Focal
        {
            get { return Frame.Height / 2f / (float)Math.Tan(FieldOfView * Math.PI / 360); }
        }

        // Returns the point's depth along the view direction (not positive: behind the camera) and
        // its screen position.
        public static float Project(TV_3DVECTOR point, out float x, out float y)
        {
            TV_3DVECTOR forward = Normalize(Subtract(Camera.LookAt, Camera.Position));
            TV_3DVECTOR right = Normalize(Cross(new TV_3DVECTOR(0, 1, 0), forward));
            TV_3DVECTOR up = Cross(forward, right);
            TV_3DVECTOR offset = Subtract(point, Camera.Position);
            float depth = Dot(offset, forward);
            x = Frame.Width / 2f + Dot(offset, right) * Focal / depth;
            y = Frame.Height / 2f - Dot(offset, up) * Focal / depth;
            return depth;
        }

        public static TV_3DVECTOR Subtract(TV_3DVECTOR a, TV_3DVECTOR b)
        {
            return new TV_3DVECTOR(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static float Dot(TV_3DVECTOR a, TV_3DVECTOR b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        static TV_3DVECTOR Cross(TV_3DVECTOR a, TV_3DVECTOR b)
        {
            return new TV_3DVECTOR(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        static TV_3DVECTOR Normalize(TV_3DVECTOR a)
        {
            float length = (float)Math.Sqrt(Dot(a, a));
            return new TV_3DVECTOR(a.x / length, a.y / length, a.z / length);
        }
    }
}
