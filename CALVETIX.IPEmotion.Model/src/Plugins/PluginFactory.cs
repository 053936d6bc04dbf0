namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginFactory definition
	/// </summary>
    public static class PluginFactory
    {
		/// <summary>
		/// attribute which holds the IPEmotionFactory
		/// </summary>
        private static IPEmotionFactory factory;

		/// <summary>
		/// return the IPEmotionFactory
		/// </summary>
        public static IPEmotionFactory Instance
        {
            // The factory is created on first access and reused for every later call.
            get
            {
				// if IPEmtionFactory is null generate it
                if (factory == null)
                {
					// generate IPEmotionFactory and add all prefixes
                    factory = new IPEmotionFactory();

                    // A throwaway PluginObject is created only to get the model assembly and
                    // namespace for the prefixes.
                    var type = new PluginObject().GetType();
					// empty prefix
                    factory.AddPrefix(string.Empty, type.Assembly);
					// namespace prefix
                    factory.AddPrefix(type.Namespace, type.Assembly);
                }

                return factory;
            }
        }
    }
}
