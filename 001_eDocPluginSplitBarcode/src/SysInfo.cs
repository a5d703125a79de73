/*
 * Answers a yes/no check by building an m1.M1 from the name and number and testing the integer its
 * V() call returns. Calls are serialized, any exception means false, and every call ends with a
 * forced garbage collection.
 */
using System;
using System.Runtime.CompilerServices;

public static class SysInfo
{
    /// <summary>
    /// Exceptions from either GC call are swallowed so that this cleanup, run from a finally block,
    /// cannot replace the check's result.
    /// </summary>
    private static void Cleanup()
    {
        try
        {
            System.GC.WaitForPendingFinalizers();
        }
        catch
        {
        }
        try
        {
            System.GC.Collect();
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Synchronized on a static method locks on the SysInfo type, so this method and CheckInfoEx
    /// share one lock; the nested call re-enters it without deadlock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static bool CheckInfo(string name, int feature)
    {
        return CheckInfoEx(name, feature);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public static bool CheckInfoEx(string name, int id)
    {
        try
        {
            int nRet = (int)(new m1.M1(name, id, 4).V());
            // Only 2 and 3 pass; every other value, 0 included, returns false.
            return (nRet == 2 || nRet == 3);
        }
        catch
        {
            return false;
        }
        finally
        {
            Cleanup();
        }
    }
}
