// Stand-in for the maker's Welririx framework (Welririx.Core.AccessControl): a user holds the
// rights the host granted. No licence is ever granted. Not the real framework.
using System.Collections.Generic;
using Welririx.Core.Data;

namespace Welririx.Core.AccessControl
{
	public class User
	{
		private DataProvider m_Provider;

		public User(string userId, DataProvider provider)
		{
			UserID = userId;
			m_Provider = provider;
			Rights = new HashSet<string>();
		}

		public string UserID { get; private set; }
		public HashSet<string> Rights { get; private set; }
		public User UserInfo { get { return this; } }

		public DataProvider GetProvider()
		{
			return m_Provider;
		}

		public bool HaveAccRight(string path)
		{
			return Rights.Contains(path);
		}

		public bool HasAccess(string accessId)
		{
			return Rights.Contains(accessId);
		}

		public bool HasLicense(string name)
		{
			return false;
		}
	}

	public class AccessItem
	{
		public string AccessId { get; set; }
	}
}
