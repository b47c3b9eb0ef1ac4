// Stand-in for Zenject's [Inject]: marks fields, properties, methods and constructors the container fills.
using System;

namespace Zenject
{
    public class InjectAttribute : Attribute
    {
    }
}
