/*
 * A dual COM interface, under a fixed GUID, for a handler that is given a temporary path and
 * collects named document links.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using System.Windows.Forms;

namespace mellarel.Docs
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("EB384EAA-E8A0-4C86-9D4D-D56A2D91E5C5")]
    public interface IRelatedDocsHandler
    {
        void Init(string tempPath);
        void AddDocLink(string docLink, string docName);
    }
}
