/*
 * Generic delegates whose first type parameter is the return type and whose remaining ones are
 * argument types.
 */
namespace Engine
{
    public delegate void Function();

    public delegate T Function<T>();
    public delegate T1 Function<T1, T2>(T2 prm);
    public delegate T1 Function<T1, T2, T3>(T2 prm1, T3 prm2);
}
