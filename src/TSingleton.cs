namespace ZPStudio
{
	/// <summary>
	/// Lazy singleton: Instance creates the one object on first use.
	/// </summary>
	public class TSingleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = new T();
				return instance;
			}
		}
	}
}
