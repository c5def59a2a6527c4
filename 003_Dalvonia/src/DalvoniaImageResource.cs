using System;
using System.Resources;
using ZetaLongPaths;
using System.Reflection;


namespace Dalvonia
{
    //Singleton resource manager
    public sealed class DalvoniaImageResource
    {
        /// <summary>
        /// volatile so the unlocked first check never sees a half-built manager published by
        /// another thread.
        /// </summary>
        static volatile ResourceManager uniqueInstance = null;
        static object syncRoot = new Object();

        /// <summary>
        /// On success Instance holds the shared manager. When the DLL is absent, Instance is set to
        /// null and false is returned. Nothing is cached on failure, so the next call tries again.
        /// </summary>
        public static bool GetResInstance(ref ResourceManager Instance)
        {
            // Uses double-checked locking mechanism to make the ResourceManager 
            // thread-safe while not incurring a performance penalty.
            if (uniqueInstance == null)
            {
                lock (syncRoot)
                {
                    if (uniqueInstance == null)
                    {
                        Settings settings = Settings.GetInstance();
                        // An empty RootDirectory means settings have not been read yet. Features
                        // must be loaded and paths rebuilt before the DLL path below is composed.
                        if (string.IsNullOrEmpty(settings._DalvoniaPaths.RootDirectory))
                        {
                            settings.LoadFeaturesXML();
                            settings.UpdatePaths();
                        }

                        // The file name is appended without a separator, so RootDirectory must
                        // already end with one.
                        string ResDll = settings._DalvoniaPaths.RootDirectory + "ImageResources.dll";
                        if (ZlpIOHelper.FileExists(ResDll))
                        {
                            // Only the first manifest resource is used, and an assembly with none
                            // throws here. Stripping ".resources" gives the base name
                            // ResourceManager expects, e.g. "A.Images.resources" becomes
                            // "A.Images".
                            Assembly objResAssembly = Assembly.LoadFile(ResDll);
                            // Saves a new instance of the object only when the object is null.
                            // That ensures only one instance of DalvoniaResource object exists.
                            uniqueInstance = new ResourceManager(objResAssembly.GetManifestResourceNames()[0].Replace(".resources", string.Empty), objResAssembly);
                        }
                    }
                }
            }

            Instance = uniqueInstance;
            if (Instance == null)
            {
                return false;
            }
            else
            {
                return true;
            }
            // No additional locks required because a resource manager is 
            // read-only and thus already thread-safe.
        }

        // Note that the constructor is private. 
        private DalvoniaImageResource()
        {
        }
    
    }
    
    

    //Singleton resource manager
    public sealed class DalvoniaResource
    {
        static volatile ResourceManager uniqueInstance = null;
        static object syncRoot = new Object();

        /// <summary>
        /// Same lazy double-checked pattern as DalvoniaImageResource, but it loads its own DLL from
        /// the root directory and keeps a separate instance.
        /// </summary>
        public static bool GetResInstance(ref ResourceManager Instance)
        {
            // Uses double-checked locking mechanism to make the ResourceManager 
            // thread-safe while not incurring a performance penalty.
            if (uniqueInstance == null)
            {
                lock (syncRoot)
                {
                    if (uniqueInstance == null)
                    {
                        Settings settings = Settings.GetInstance();
                        if (string.IsNullOrEmpty(settings._DalvoniaPaths.RootDirectory))
                        {
                            settings.LoadFeaturesXML();
                            settings.UpdatePaths();
                        }

                        string ResDll = settings._DalvoniaPaths.RootDirectory + "Rescources.dll";
                        if (ZlpIOHelper.FileExists(ResDll))
                        {
                            Assembly objResAssembly = Assembly.LoadFile(ResDll);
                            // Saves a new instance of the object only when the object is null.
                            // That ensures only one instance of DalvoniaResource object exists.
                            uniqueInstance = new ResourceManager(objResAssembly.GetManifestResourceNames()[0].Replace(".resources", string.Empty), objResAssembly);
                        }
                    }
                }
            }

            Instance = uniqueInstance;
            if (Instance == null)
            {
                return false;
            }
            return true;
            // No additional locks required because a resource manager is 
            // read-only and thus already thread-safe.
        }

        // Note that the constructor is private. 
        private DalvoniaResource()
        {
        }

    }
    
}
