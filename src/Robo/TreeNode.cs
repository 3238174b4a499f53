/*
 * Tree node meant for Unity serialization. It refers to its children by integer id rather than by
 * reference and stores an enabled flag and a typed payload. A node counts as a leaf when it has no
 * data or its data reports isLeafData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Robo {
    public class TreeNode<T> : ITreeNode where T : ITreeNodeData {
        [SerializeField] protected int m_Id = -1;
		[SerializeField] protected bool m_Enabled = true;
		[SerializeField] protected List<int> m_ChildIds = new List<int>();
		[SerializeField] protected T m_Data;

		public int id {
			get { return m_Id; }
			set { m_Id = value; }
		}

		public bool enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public List<int> childIds {
			get { return m_ChildIds; }
		}

		public bool isLeaf {
			get { return m_Data == null || m_Data.isLeafData; }
		}

		public T data {
			get { return m_Data; }
			set { m_Data = value; }
		}

        public ITreeNodeData nodeData {
            get { return m_Data; }
        }
    }
}
