namespace CSVData
{
    /// <summary>
    /// Base of the table readers that load themselves: the first use of Instance creates the reader
    /// and runs its Load.
    /// </summary>
    public abstract class CSVBase<T> where T : CSVBase<T>, new()
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        protected abstract void Load();
    }
}
