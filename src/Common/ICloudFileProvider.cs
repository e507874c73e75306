/*
 * Cloud file contract: Load returns nothing, so loaded text reaches callers only through the
 * string argument of OnCloudLoaded.
 */
using System;

namespace Zalvevex.Common
{
    public interface ICloudFileProvider
    {
        // Events
        event Action OnCloudSaved;
        event Action<string> OnCloudLoaded;

        // Methods
        void Save(string contents);
        void Load();

        bool IsTimeout();
        bool IsDownloaded();
    }
}
