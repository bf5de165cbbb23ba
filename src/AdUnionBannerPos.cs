/// <summary>
/// Banner anchor codes for ShowBannerAdCs, numbered 0 to 8 across the screen's rows: top, then
/// middle, then bottom.
/// </summary>
public class AdUnionBannerPos
{
    public const int POS_LEFT_TOP = 0;
    public const int POS_MID_TOP = 1;
    public const int POS_RIGHT_TOP = 2;
    public const int POS_LEFT_MID = 3;
    public const int POS_MID_MID = 4;
    public const int POS_MID_RIGHT = 5;
    public const int POS_LEFT_BOTTOM = 6;
    public const int POS_MID_BOTTOM = 7;
    public const int POS_RIGHT_BOTTOM = 8;
}
