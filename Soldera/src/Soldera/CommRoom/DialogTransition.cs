/*
 * Dialog transition styles. Appear is the zero default, and None comes last.
 */
namespace Soldera.CommRoom
{
    public enum DialogTransition
    {
        Appear,
        Bump,
        None
    }
}
