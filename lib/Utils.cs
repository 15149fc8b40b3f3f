namespace ClsUtils
{
    // The page creates it and calls nothing on it yet
    public class Utils
    {
    }
}
