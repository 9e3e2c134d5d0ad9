// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UILabel, UIPanel, UIRoot, UIButton,
// UIScrollView, UIScrollBar, UIToggle, UIInput, UIGrid, UICenterOnChild, SpringPanel). Nothing is drawn: widgets keep
// what is set, a changed width or height raises onChange, an anchored widget takes its target's size, a toggle's
// value runs its onChange delegates, a grid lists its children in order and CenterOn raises onCenter and onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public enum AnchorUpdate
	{
		OnUpdate,
		OnStart
	}

	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = Mathf.RoundToInt(absolute);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		rightAnchor.Set(t, 1f, right);
		bottomAnchor.Set(t, 0f, bottom);
		topAnchor.Set(t, 1f, top);
		UpdateAnchors();
	}

	protected virtual void Start()
	{
		UpdateAnchors();
	}

	protected virtual void Update()
	{
		if (updateAnchors == AnchorUpdate.OnUpdate)
		{
			UpdateAnchors();
		}
	}

	/// <summary>Takes the size that the anchors give within their target widget.</summary>
	protected void UpdateAnchors()
	{
		var self = this as UIWidget;
		UIWidget horizontal = Target(leftAnchor), vertical = Target(bottomAnchor);
		if (self == null)
		{
			return;
		}
		// Only the size follows the anchors here, and only when both anchors of an axis share one
		// target widget; NGUI also moves the widget to its anchored position, and each side may
		// have its own target.
		if (horizontal != null && Target(rightAnchor) == horizontal)
		{
			self.width = Mathf.RoundToInt(horizontal.width * (rightAnchor.relative - leftAnchor.relative)) + rightAnchor.absolute - leftAnchor.absolute;
		}
		if (vertical != null && Target(topAnchor) == vertical)
		{
			self.height = Mathf.RoundToInt(vertical.height * (topAnchor.relative - bottomAnchor.relative)) + topAnchor.absolute - bottomAnchor.absolute;
		}
	}

	private static UIWidget Target(AnchorPoint anchor)
	{
		return anchor.target != null ? anchor.target.GetComponent<UIWidget>() : null;
	}
}

public class UIWidget : UIRect
{
	public delegate void OnDimensionsChanged();

	public OnDimensionsChanged onChange;
	public Color color = Color.white;
	public float alpha = 1f;
	public int depth;
	[SerializeField] private int mWidth = 100;
	[SerializeField] private int mHeight = 100;

	public int width
	{
		get { return mWidth; }
		set
		{
			if (value != mWidth)
			{
				mWidth = value;
				onChange?.Invoke();
			}
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			if (value != mHeight)
			{
				mHeight = value;
				onChange?.Invoke();
			}
		}
	}
}

public abstract class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UISprite : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 20;
	public Font trueTypeFont;
}

public class UIPanel : UIRect
{
	public int depth;
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 1920;
}

/// <summary>
/// The body is empty, so this button neither changes colour when pressed nor runs any onClick
/// delegates, unlike NGUI's UIButton.
/// </summary>
public class UIButton : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
}

public class UIScrollBar : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public UITweener tween;
	[SerializeField] private bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (value == mValue)
			{
				return;
			}
			mValue = value;
			if (tween != null)
			{
				if (value)
				{
					tween.PlayForward();
				}
				else
				{
					tween.PlayReverse();
				}
			}
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}

public class UIInput : MonoBehaviour
{
	public string value;
	public bool isSelected;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public List<Transform> GetChildList()
	{
		var children = new List<Transform>();
		foreach (Transform child in transform)
		{
			children.Add(child);
		}
		return children;
	}

	public void Reposition()
	{
		List<Transform> children = GetChildList();
		for (int i = 0; i < children.Count; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			children[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
		}
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public float nextPageThreshold;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	public GameObject centeredObject { get; private set; }

	/// <summary>Centres at once on the child: onCenter, then onFinished.</summary>
	public void CenterOn(Transform target)
	{
		// NGUI's UICenterOnChild springs the scroll view toward the child and calls onFinished
		// only when the spring stops; here both callbacks run before CenterOn returns, and no
		// scroll view moves.
		centeredObject = target.gameObject;
		onCenter?.Invoke(centeredObject);
		onFinished?.Invoke();
	}
}
