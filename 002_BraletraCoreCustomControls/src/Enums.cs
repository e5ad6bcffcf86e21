/*
 * Declares the value sets and callback signatures shared across this control library. OnProcessKey
 * is the callback type that the key-routing controls store and invoke.
 */
namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// Forward is 0 and Back is 1, following None at -1. Up and Down are the vertical moves.
    /// </summary>
    public enum Direction { None = -1, Forward, Back, Up, Down };

    public delegate void ChangeTab(Direction dir);

    /// <summary>
    /// Undefined, at -1, marks no panel, and the real entries run consecutively from 0 to 7.
    /// </summary>
    public enum CustomUserControls : int
    {
        Undefined = -1,
        StartPanel = 0,
        OverviewSettingsControl = 1,
        TimeDelay = 2,
        GainLevel = 3,
        PhaseShift = 4,
        Mixer = 5,
        OutControl = 6,
        MainControl = 7

    }

    /// <summary>
    /// Starts at 1, so default(ValueSet), which is 0, names no member.
    /// </summary>
    public enum ValueSet : int
    {
        Up = 1,
        Down = 2
    };

    /// <summary>
    /// Several names share a value, for example Ch1 and FrontLeft are both 3. A switch cannot list
    /// both as case labels, and ToString on a shared value may return either name.
    /// </summary>
    public enum ControlPosition : int
    {
        None = -1,
        Up = 0,
        Mid = 1,
        Down = 2,
        Ch1 = 3,
        FrontLeft = 3,
        Ch12 = 4,
        FrontAll = 4,
        Ch2 = 5,
        FrontRight = 5,
        Ch3 = 6,
        All = 6,
        Ch34 = 7,
        RearLeft = 7,
        Ch4 = 8,
        RearAll = 8,
        Ch5 = 9,
        RearRight = 9,
        Ch56 = 10,
        LeftAll = 10,
        Ch6 = 11,
        RightAll = 11,
        Ch7 = 12,
        Button = 12,
        Ch78 = 13,
        Ch8 = 14,
        LeftGain = 15,
        RightGain = 16,
        GainControlAll = 17,
        LeftQ = 18,
        LeftFC = 19,
        RightQ = 20,
        RightFC = 21,
        Back_Reset = 22,
        Left_Q = 23,
        Right_FC = 24,
        Right_Q = 25,
        Right_Up = 26,
        /// <summary>
        /// A run of twelve slots: TopLeft + 2i and TopRight + 2i for rows 0..2 of the first
        /// table, BottomLeft + 2i and BottomRight + 2i for rows 0..2 of the second.
        /// </summary>
        TopLeft = 27,
        TopRight = 28,
        BottomLeft = 33,
        BottomRight = 34,
        /// <summary>
        /// Follows straight after the twelve slots from 27 to 38.
        /// </summary>
        Times2L1 = 39,
        Times2L2 = 40,
        Times2L3 = 41,
        Times2L4 = 42,
        Times2R1 = 43,
        Times2R2 = 44,
        Times2R3 = 45,
        Times2R4 = 46,
        GroupSmallBox1 = 47,
        GroupSmallBox2 = 48,
        GroupBigBox1 = 49,
        GroupBigBox2 = 50,
        From2 = 51,
        Repeat2 = 52,
        To2 = 53,
        Mute2 = 54,
        From9 = 55,
        Mute9 = 56,
        To9 = 57,
        Repeat9 = 58
    };

    /// <summary>
    /// Same signature as OnMove2NextArea, but the two are distinct delegate types, so neither
    /// converts to the other.
    /// </summary>
    public delegate void OnMove2NextControl(Direction dir, uint currentIndex, ControlPosition currentPosition);
    public delegate void OnMove2NextInEQ(Direction dir, uint currentIndex);
    public delegate void OnEQChanged(ControlPosition pos, int index);
    public delegate void OnMove2NextArea(Direction dir, uint currentIndex, ControlPosition currentPosition);
    /// <summary>
    /// Controls pass themselves as sender and the matched key, which is the full keyData at the
    /// dialog stage and the bare KeyCode at KeyDown.
    /// </summary>
    public delegate void OnProcessKey(object sender, System.Windows.Forms.Keys keyData);
}
