/*
 * Declares the COM interface, under a fixed GUID, with one ShowDialog method.
 */
using System;
using System.Runtime.InteropServices;

namespace TDM2CAMUtil
{
    [Guid("51892481-E9C3-4CB0-AE3B-60D237529ECD")]
    public interface IManagedInterface
    {
         void ShowDialog();

    }
}
