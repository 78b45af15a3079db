/// <summary>
/// String names shared by the game's event-logging calls, grouped by prefix: FEX_ for join, quit
/// and stage events, RET_ for totals, stage labels, item names, ad reload and social sharing, and
/// BUY_ for gem pack names. The fields are static readonly rather than const, so they are read at
/// runtime and cannot be used as switch case labels.
/// </summary>
public class AdbrixConstants
{
    public static readonly string FEX_JOIN_NEW = "join_new";
    public static readonly string FEX_QUIT_NEW = "quit_new";

    public static readonly string RET_JOIN_TOTAL = "join_total";
    public static readonly string RET_QUIT_TOTAL = "quit_total";

    /// <summary>
    /// FEX_STAGE has no letter or hyphen, while every RET_STAGE_ label below ends in a letter and a
    /// hyphen with no trailing space.
    /// </summary>
    public static readonly string FEX_STAGE = "STAGE";
    public static readonly string RET_STAGE_A = "STAGE A-";
    public static readonly string RET_STAGE_B = "STAGE B-";
    public static readonly string RET_STAGE_C = "STAGE C-";
    public static readonly string RET_STAGE_D = "STAGE D-";
    public static readonly string RET_STAGE_E = "STAGE E-";
    public static readonly string RET_STAGE_F = "STAGE F-";
    public static readonly string RET_STAGE_G = "STAGE G-";
    public static readonly string RET_STAGE_H = "STAGE H-";

    /// <summary>
    /// The gem counts live only inside the strings, so callers must pass these exact texts.
    /// </summary>
    public static readonly string BUY_SHINY_GEM_100 = "SHINY GEM 100";
    public static readonly string BUY_SHINY_GEM_600 = "SHINY GEM 600";
    public static readonly string BUY_SHINY_GEM_1200 = "SHINY GEM 1200";
    public static readonly string BUY_SHINY_GEM_3000 = "SHINY GEM 3000";
    public static readonly string BUY_SHINY_GEM_6000 = "SHINY GEM 6000";

    public static readonly string RET_BIG_CANDY = "BIG CANDY";
    public static readonly string RET_SMALL_CANDY = "SMALL CANDY";
    public static readonly string RET_PROTECTIVE_AURA = "PROTECTIVE AURA";
    public static readonly string RET_BURST_FRUIT = "BURST FRUIT";
    public static readonly string RET_MIRACLE_CLEAR = "MIRACLE CLEAR";

    public static readonly string RET_RELOAD_AD = "RELOAD_AD";
    public static readonly string RET_SHARE_SNS = "SHARE_SNS";
}
