/*
 * Holds the shared base address setting read at startup.
 */
namespace ExpertStarter
{
    class Globe
    {
        public static string Address;
    }
}
