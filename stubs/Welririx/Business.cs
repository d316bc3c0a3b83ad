// Stand-in for the maker's Welririx framework (Welririx.Core.Business): the bases of business
// components and their collections, and the applets' component list. Not the real framework.
using System.Collections;
using Welririx.Core.AccessControl;

namespace Welririx.Core.Business
{
	public interface IComponent
	{
		User User { get; set; }
	}

	public abstract class Component : IComponent
	{
		public User User { get; set; }
	}

	public abstract class ComponentCollection : Component, IEnumerable
	{
		protected ArrayList List = new ArrayList();

		public int Count { get { return List.Count; } }
		public bool ProcessCollectionsRecursively { get; set; }

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}

		public Result Clear()
		{
			List.Clear();
			return Result.Success;
		}
	}

	public class ComponentList
	{
		private Hashtable m_hComponents = new Hashtable();
		private User m_User;

		public ComponentList(User user)
		{
			m_User = user;
		}

		public void Add(string typeName, string id)
		{
			Add(ServerApplication.NewComponent(typeName, m_User), id);
		}

		public void Add(object component, string id)
		{
			m_hComponents[id] = component;
		}

		public object GetByID(string id)
		{
			return m_hComponents[id];
		}

		public void Clear()
		{
			m_hComponents.Clear();
		}
	}
}
