// Stand-in for EnhancedScroller: a vertical list that asks its delegate for every cell and lays them out in _container.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScroller : MonoBehaviour
	{
		public enum TweenType
		{
			immediate
		}

		/// <summary>
		/// Gives the scroller its cells; setting it has the scroller reload at its next frame.
		/// </summary>
		public IEnhancedScrollerDelegate Delegate
		{
			get { return _delegate; }
			set
			{
				_delegate = value;
				reloadData = true;
			}
		}

		private IEnhancedScrollerDelegate _delegate;
		private bool reloadData;

		/// <summary>
		/// Holds the cells; moving it up scrolls the list.
		/// </summary>
		public RectTransform _container;

		private List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();
		private List<float> cellSizes = new List<float>();

		void Awake()
		{
			EnsureContainer();
		}

		void Update()
		{
			if (reloadData)
				ReloadData();
		}

		private void EnsureContainer()
		{
			if (_container != null)
				return;
			GameObject go = new GameObject("Container", typeof(RectTransform));
			_container = go.GetComponent<RectTransform>();
			_container.SetParent(transform, false);
		}

		/// <summary>
		/// Drops the old cells, then asks the delegate for the count, every size and every view,
		/// and stacks the views top to bottom.
		/// </summary>
		public void ReloadData()
		{
			reloadData = false;
			EnsureContainer();
			foreach (EnhancedScrollerCellView old in cells)
			{
				if (old != null)
					Destroy(old.gameObject);
			}
			cells.Clear();
			cellSizes.Clear();
			if (Delegate == null)
				return;

			int count = Delegate.GetNumberOfCells(this);
			for (int i = 0; i < count; i++)
			{
				cellSizes.Add(Delegate.GetCellViewSize(this, i));
			}

			float offset = 0f;
			for (int i = 0; i < count; i++)
			{
				EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
				if (cell != null)
				{
					cell.dataIndex = i;
					RectTransform rect = cell.transform as RectTransform;
					if (rect != null)
						rect.anchoredPosition = new Vector2(0f, -offset);
					cells.Add(cell);
				}
				offset += cellSizes[i];
			}
			_container.sizeDelta = new Vector2(_container.sizeDelta.x, offset);
		}

		/// <summary>
		/// Makes a new cell from the prefab inside the container.
		/// </summary>
		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			EnsureContainer();
			EnhancedScrollerCellView cell = Instantiate(cellPrefab);
			cell.transform.SetParent(_container, false);
			return cell;
		}

		/// <summary>
		/// Scrolls so the cell of dataIndex (plus cellOffset of its size) sits scrollerOffset of the
		/// scroller's height from the top.
		/// </summary>
		public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true,
			TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
		{
			EnsureContainer();
			float position = 0f;
			for (int i = 0; i < dataIndex && i < cellSizes.Count; i++)
			{
				position += cellSizes[i];
			}
			if (dataIndex >= 0 && dataIndex < cellSizes.Count)
				position += cellOffset * cellSizes[dataIndex];
			RectTransform own = transform as RectTransform;
			if (own != null)
				position -= scrollerOffset * own.rect.height;
			_container.anchoredPosition = new Vector2(_container.anchoredPosition.x, position);
			if (jumpComplete != null)
				jumpComplete();
		}
	}
}
