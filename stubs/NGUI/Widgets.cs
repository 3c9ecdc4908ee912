// Stand-in for NGUI (UI toolkit) widgets: they hold what scripts set; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	/// <summary>
	/// Does nothing here; NGUI's version snaps the widget to whole pixels.
	/// </summary>
	public void MakePixelPerfect () {}
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite {}

public class UILabel : UIWidget {
	public string text = "";
}

public class UITexture : UIWidget {
	Material mMat;
	public Material material {
		get { return mMat ?? (mMat = new Material((Shader)null)); }
		set { mMat = value; }
	}
}

public class UISlider : MonoBehaviour {
	public float sliderValue = 1f;
}

public class UIButton : MonoBehaviour {}

public class UIAtlas : MonoBehaviour {}

public class UIFont : MonoBehaviour {}
