/*
 * Contract for an error carrying a numeric code and text.
 */
namespace CoreHelper.Class
{
    public interface HttpError
    {
        uint Code();
        string String();
        string Error();
        string Description();
        uint GetCode();
        string Message();
    }
}
