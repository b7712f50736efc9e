// A stand-in for the MTV3D65 engine: only the constants that the program names.
using System.Windows.Forms;

namespace MTV3D65
{
    public enum CONST_TV_DEPTHBUFFERFORMAT { TV_DEPTHBUFFER_BESTBUFFER }

    public enum CONST_TV_ANGLE { TV_ANGLE_DEGREE }

    public enum CONST_TV_TEXTUREFILTER { TV_FILTER_ANISOTROPIC }

    public enum CONST_TV_TEXTUREMODE { TV_TEXTUREMODE_BETTER }

    public enum CONST_TV_BLENDINGMODE { TV_BLEND_ADD }

    public enum CONST_TV_RENDERSURFACEFORMAT { TV_TEXTUREFORMAT_X8R8G8B8 }

    public enum CONST_TV_LIGHTINGMODE { TV_LIGHTING_NORMAL }

    public enum CONST_TV_CULLING { TV_FRONT_CULL }

    public enum CONST_TV_BILLBOARDTYPE { TV_BILLBOARD_FREEROTATION }

    public enum CONST_TV_TESTTYPE { TV_TESTTYPE_ACCURATETESTING }

    // The values are the sample counts.
    public enum CONST_TV_MULTISAMPLE_TYPE
    {
        TV_MULTISAMPLING_2_SAMPLES = 2,
        TV_MULTISAMPLING_4_SAMPLES = 4,
        TV_MULTISAMPLING_6_SAMPLES = 6,
        TV_MULTISAMPLING_8_SAMPLES = 8
    }

    // The values are the virtual key codes of the window messages that TVInputEngine listens to.
    public enum CONST_TV_KEY
    {
        TV_KEY_ESCAPE = Keys.Escape,
        TV_KEY_1 = Keys.D1,
        TV_KEY_2 = Keys.D2,
        TV_KEY_3 = Keys.D3,
        TV_KEY_4 = Keys.D4,
        TV_KEY_5 = Keys.D5,
        TV_KEY_6 = Keys.D6
    }
}
