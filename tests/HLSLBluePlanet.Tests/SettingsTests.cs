/*
 * Checks the values that Settings derives from its chosen options: each FullscreenResolution gives
 * a width and height, and each FSAASamples value gives a multisample type. Each case builds a new
 * Settings, sets one field and reads the derived properties, so no other setting affects the
 * result.
 */
using MTV3D65;
using Xunit;

namespace HLSLBluePlanet.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The last row casts -1, which matches no named resolution, and expects the 640x480
        /// fallback.
        /// </summary>
        [Theory]
        [InlineData(FullscreenResolution.R_1600x1200, 1600, 1200)]
        [InlineData(FullscreenResolution.R_1280x1024, 1280, 1024)]
        [InlineData(FullscreenResolution.R_1360x768, 1360, 768)]
        [InlineData(FullscreenResolution.R_1280x800, 1280, 800)]
        [InlineData(FullscreenResolution.R_1152x864, 1152, 864)]
        [InlineData(FullscreenResolution.R_1024x768, 1024, 768)]
        [InlineData(FullscreenResolution.R_800x600, 800, 600)]
        [InlineData(FullscreenResolution.R_640x480, 640, 480)]
        [InlineData((FullscreenResolution)(-1), 640, 480)]
        public void ResolutionGivesItsSizeAndNoneGives640x480(FullscreenResolution resolution, int width, int height)
        {
            Settings settings = new Settings();
            settings.resolution = resolution;

            Assert.Equal(width, settings.FullscreenWidth);
            Assert.Equal(height, settings.FullscreenHeight);
        }

        /// <summary>
        /// -1 matches no named sample count and is expected to fall back to 8 samples, the same
        /// result as F_8X.
        /// </summary>
        [Theory]
        [InlineData(FSAASamples.F_8X, CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_8_SAMPLES)]
        [InlineData(FSAASamples.F_6X, CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_6_SAMPLES)]
        [InlineData(FSAASamples.F_4X, CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_4_SAMPLES)]
        [InlineData(FSAASamples.F_2X, CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_2_SAMPLES)]
        [InlineData((FSAASamples)(-1), CONST_TV_MULTISAMPLE_TYPE.TV_MULTISAMPLING_8_SAMPLES)]
        public void SamplesGiveTheirMultisampleTypeAndNoneGives8(FSAASamples samples, CONST_TV_MULTISAMPLE_TYPE type)
        {
            Settings settings = new Settings();
            settings.fsaaSamples = samples;

            Assert.Equal(type, settings.MultisampleType);
        }
    }
}
