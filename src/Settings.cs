/*
 * Holds the options chosen before the engine starts and turns the stored resolution and FSAA enums
 * into the pixel sizes and multisample constant that the engine calls need. As a [Serializable]
 * class, all of its fields take part in .NET serialization. Program reads FullscreenWidth and
 * FullscreenHeight only in fullscreen, and MultisampleType only when FSAA isn't left at
 * DriverDefault.
 */
using MTV3D65;

namespace HLSLBluePlanet
{
    [System.Serializable]
    public class Settings
    {
        public string betaUser;
        public string betaKey;

        public bool isFullscreen;
        /// <summary>
        /// resolution drives both size properties below, which must agree case by case.
        /// </summary>
        public FullscreenResolution resolution;

        /// <summary>
        /// For both ThreeState fields, DriverDefault leaves the setting to the driver, as Program
        /// checks.
        /// </summary>
        public ThreeState usesVSync;
        public ThreeState usesFSAA;
        public FSAASamples fsaaSamples;
        
        public int mouseSensitivity;

        /// <summary>
        /// Width alone doesn't identify a mode: 1280 is returned for both 1280x1024 and 1280x800,
        /// so any change here must be mirrored in FullscreenHeight.
        /// </summary>
        public int FullscreenWidth
        {
            get
            {
                switch (resolution)
                {
                    case FullscreenResolution.R_1600x1200:
                        return 1600;
                    case FullscreenResolution.R_1280x1024:
                        return 1280;
                    case FullscreenResolution.R_1360x768:
                        return 1360;
                    case FullscreenResolution.R_1280x800:
                        return 1280;
                    case FullscreenResolution.R_1152x864:
                        return 1152;
                    case FullscreenResolution.R_1024x768:
                        return 1024;
                    case FullscreenResolution.R_800x600:
                        return 800;
                    case FullscreenResolution.R_640x480:
                    // Any unlisted value falls back to 640, matching the 480 that FullscreenHeight
                    // falls back to.
                    default:
                        return 640;
                }
            }
        }

        public int FullscreenHeight
        {
            get
            {
                switch (resolution)
                {
                    case FullscreenResolution.R_1600x1200:
                        return 1200;
                    case FullscreenResolution.R_1280x1024:
                        return 1024;
                    case FullscreenResolution.R_1360x768:
                        return 768;
                    case FullscreenResolution.R_1280x800:
                        return 800;
                    case FullscreenResolution.R_1152x864:
                        return 864;
                    case FullscreenResolution.R_1024x768:
                        return 768;
                    case FullscreenResolution.R_800x600:
                        return 600;
                    case FullscreenResolution.R_640x480:
                    default:
                        return 480;
                }
            }
        }

        /// <summary>
        /// Read only when usesFSAA isn't DriverDefault; the sample count is then passed even when
        /// FSAA is turned off.
        /// </summary>
        public CONST_TV_MULTISAMPLE_TYPE MultisampleType
        {
            get
            {
                switch (fsaaSamples)
                {
                    case FSAASamples.F_2X:
                        return CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_2_SAMPLES;
                    case FSAASamples.F_4X:
                        return CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_4_SAMPLES;
                    case FSAASamples.F_6X:
                        return CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_6_SAMPLES;
                    case FSAASamples.F_8X:
                    // Any unlisted value falls back to eight samples.
                    default:
                        return CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_8_SAMPLES;
                }
            }
        }
    }
}
