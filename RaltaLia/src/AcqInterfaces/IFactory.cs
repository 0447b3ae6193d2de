using System;

namespace RaltaLia.AcqInterfaces
{
    /// <summary>
    /// Remote factory: the acquisition server and every instrument factory create and keep
    /// their components through it.
    /// </summary>
    public interface IFactory
    {
        object CreateInstance(Type interfaceType, object[] args);

        object GetInstanceOf(Type type);

        object CreateMultiInstance(Type interfaceType, int index, object[] args);

        object GetMultiInstanceOf(Type type, int index);

        int GetNbInstance(Type type);

        void RemoveInstance(Type type, int index);
    }
}
