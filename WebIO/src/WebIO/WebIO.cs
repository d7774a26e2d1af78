/*
 * Declares a callback that receives a single text result.
 */
namespace WebIO
{
    public delegate void OnWebResult(string _txt);
}
