// Stand-in for Zenject's ModestTree.Assert: That(condition, message) throws when the condition is false.
using System;

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition, string message)
        {
            if (!condition)
            {
                throw new InvalidOperationException(message);
            }
        }
    }
}
