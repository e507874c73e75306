/*
 * Resizes grid cells to fill the rect's width or height, keeping _aspectRatio as width over
 * height, at start and on every resize.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridLayoutFitter : MonoBehaviour
{
	public float _aspectRatio;
	private GridLayoutGroup _gridLayoutGroup;
	
	private void Start()
	{
		RefreshLayout();
	}
	
	private void OnRectTransformDimensionsChange()
	{
		RefreshLayout();
	}

	private void RefreshLayout()
	{
		if (_gridLayoutGroup == null)
		{
			_gridLayoutGroup = GetComponent<GridLayoutGroup>();
		}

		Vector2 vSize;
		// Only fixed column or row counts are handled; a flexible constraint leaves cellSize
		// unchanged.
		if (_gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
		{
			// Counts a gap at both outer edges: width 400, three columns, spacing 10 gives (400 -
			// 40) / 3 = 120.
			vSize.x = (
				GetComponent<RectTransform>().rect.width - ((_gridLayoutGroup.constraintCount + 1) * _gridLayoutGroup.spacing.x)
			              ) / _gridLayoutGroup.constraintCount;
			// With aspect 1.5, that 120-wide cell gets height 80.
			vSize.y = vSize.x / _aspectRatio;

			_gridLayoutGroup.cellSize = vSize;
		}
		else if (_gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedRowCount)
		{
			vSize.y = (
				GetComponent<RectTransform>().rect.height - ((_gridLayoutGroup.constraintCount + 1) * _gridLayoutGroup.spacing.y)
			          ) / _gridLayoutGroup.constraintCount;
			vSize.x = vSize.y * _aspectRatio;

			_gridLayoutGroup.cellSize = vSize;
		}
	}
}
