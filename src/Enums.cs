namespace HLSLBluePlanet
{
    /// <summary>
    /// In the order of InfoGetter's resolution combo items, so that its SelectedIndex casts to it.
    /// </summary>
    public enum FullscreenResolution
    {
        R_1600x1200,
        R_1280x1024,
        R_1360x768,
        R_1280x800,
        R_1152x864,
        R_1024x768,
        R_800x600,
        R_640x480
    }

    /// <summary>
    /// In the order of CheckState: Unchecked, Checked, Indeterminate.
    /// </summary>
    public enum ThreeState
    {
        Disabled,
        Enabled,
        DriverDefault
    }

    /// <summary>
    /// In the order of InfoGetter's FSAA combo items.
    /// </summary>
    public enum FSAASamples
    {
        F_8X,
        F_6X,
        F_4X,
        F_2X
    }
}
