/*
 * Int codes marking an acknowledgement as the end (0) or not (1).
 */
namespace Ipe300Communication
{
    public enum AckEndState : int
    {
        End = 0,
        NotEnd = 1
    }
}
