namespace TorqueXBuilder3D
{
    /// <summary>
    /// Class to store Plugs. 
    /// </summary>
    class PlugInItem
    {
        /// <summary>
        /// Friendly name
        /// </summary>
        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// DLL name of plugin
        /// </summary>
        string _location;
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// Load onStart up or Load on Demand.
        /// </summary>
        bool _loadOnStart;
        /// <summary>
        /// When false, the plug-in is loaded only on demand instead of at startup.
        /// </summary>
        public bool LoadOnStart
        {
            get { return _loadOnStart; }
            set { _loadOnStart = value; }
        }

        /// <summary>
        /// Status has no meaning set in this class; values come from whoever assigns it.
        /// </summary>
        int _status;
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Namespace.Classname
        /// </summary>
        string _typename;
        public string TypeName
        {
            get { return _typename; }
            set { _typename = value; }
        }

    }
}
