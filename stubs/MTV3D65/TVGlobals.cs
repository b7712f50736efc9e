// A stand-in for the MTV3D65 engine: textures, 2D drawing, lights and effects. What only a real
// renderer would show has empty bodies.
using System.Drawing;

namespace MTV3D65
{
    public class TVTextureFactory
    {
        public void SetTextureMode(CONST_TV_TEXTUREMODE mode)
        {
        }

        // Registers the name, so that TVGlobals.GetTex gives the id back.
        public int LoadTexture(string file, string name)
        {
            EngineState.Find(file);
            if (!EngineState.Textures.ContainsKey(name))
            {
                EngineState.Textures[name] = EngineState.Textures.Count + 1;
            }
            return EngineState.Textures[name];
        }
    }

    public class TVGlobals
    {
        public int GetTex(string name)
        {
            int id;
            EngineState.Textures.TryGetValue(name, out id);
            return id;
        }

        // Packs the colour as ARGB, a byte each.
        public int RGBA(float r, float g, float b, float a)
        {
            return (int)(a * 255) << 24 | (int)(r * 255) << 16 | (int)(g * 255) << 8 | (int)(b * 255);
        }
    }

    public class TVScreen2DImmediate
    {
        public void Settings_SetAlphaBlending(bool enable, CONST_TV_BLENDINGMODE mode)
        {
        }

        public void Settings_SetAlphaTest(bool enable, int reference)
        {
        }

        public void Settings_SetTextureFilter(CONST_TV_TEXTUREFILTER filter)
        {
        }

        public void Action_Begin2D()
        {
        }

        public void Action_End2D()
        {
        }

        // Draws the texture's rectangle in the colour of its first corner.
        public void Draw_Texture(int texture, float x1, float y1, float x2, float y2, int color1, int color2,
            int color3, int color4)
        {
            using (Pen pen = new Pen(Color.FromArgb(color1)))
            {
                EngineState.Canvas.DrawRectangle(pen, x1, y1, x2 - x1, y2 - y1);
            }
        }
    }

    public class TVLightEngine
    {
        private int lights;

        public int CreateDirectionalLight(TV_3DVECTOR direction, float r, float g, float b, string name)
        {
            return ++lights;
        }

        public void EnableLight(int light, bool enable)
        {
        }

        public void SetLightProperties(int light, bool unused1, bool unused2, bool unused3)
        {
        }
    }

    public class TVGraphicEffect
    {
        public void InitGlowEffect(TVRenderSurface surface)
        {
        }

        public void SetGlowParameters(TV_COLOR color, float unused1, float unused2)
        {
        }

        public void UpdateGlow()
        {
        }

        public void DrawGlow()
        {
        }
    }

    public class TVAtmosphere
    {
    }
}
