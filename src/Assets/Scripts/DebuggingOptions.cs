/// <summary>
/// Static debug switches: TurnTutorialOff always reads false, LoggingEnabled always reads true, and
/// any assignment is discarded.
/// </summary>
public class DebuggingOptions
{
    public static bool TurnTutorialOff
    {
        get
        {
            return false;
        }

        set
        {
        }
    }

    public static bool LoggingEnabled
    {
        get
        {
            return true;
        }

        set
        {
        }
    }
}
