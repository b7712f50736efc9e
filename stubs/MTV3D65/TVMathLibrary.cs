// A stand-in for the MTV3D65 engine: its vectors, colour and maths.
using System;

namespace MTV3D65
{
    public struct TV_3DVECTOR
    {
        public float x, y, z;

        public TV_3DVECTOR(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct TV_2DVECTOR
    {
        public float x, y;
    }

    public struct TV_COLOR
    {
        public float r, g, b, a;

        public TV_COLOR(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class TVMathLibrary
    {
        public float Deg2Rad(float degrees)
        {
            return (float)(degrees * Math.PI / 180);
        }

        // The point at that distance from the centre: alpha turns round the vertical axis, beta
        // raises it above or below the horizontal plane.
        public TV_3DVECTOR MoveAroundPoint(TV_3DVECTOR centre, float distance, float alpha, float beta)
        {
            if (EngineState.Degrees)
            {
                alpha = Deg2Rad(alpha);
                beta = Deg2Rad(beta);
            }
            return new TV_3DVECTOR(centre.x + distance * (float)(Math.Cos(beta) * Math.Cos(alpha)),
                                   centre.y + distance * (float)Math.Sin(beta),
                                   centre.z + distance * (float)(Math.Cos(beta) * Math.Sin(alpha)));
        }

        // False when the point is behind the camera or off the screen.
        public bool Project3DPointTo2D(TV_3DVECTOR point, ref float x, ref float y, bool unused)
        {
            bool inFront = EngineState.Project(point, out x, out y) > 0;
            return inFront && x >= 0 && x < EngineState.Frame.Width && y >= 0 && y < EngineState.Frame.Height;
        }
    }
}
