/*
 * Holds an int whose value and constructor are internal to this assembly.
 */
namespace ProtoBuf
{
    public struct SubItemToken
    {
        internal readonly int value;

        internal SubItemToken(int value)
        {
            this.value = value;
        }
    }
}
