using UnityEngine;

public class ResizeGUI : MonoBehaviour {

    public int imageWidth;  // largeur de l'image (largeur de la fenetre)
    public int imageHeight; // hauteur de l'imgage (hauteur de la fenetre)
    public int imageX;      // position depuis l'axe X
    public int imageY;      // position depuis l'axe Y


    public ResizeGUI () { }

    // redimentionne les ressources avant l'affichage
    // (exemple des boutons ) [ que s'affiche en propotion pareil sur tous les écrans ]
	public virtual void Start () {

		// Zero scale leaves placement to pixelInset alone, which is set in pixels below.
		transform.localScale = new Vector3 (0, 0, 0);

        imageWidth = (int)guiTexture.pixelInset.width;
        imageHeight = (int)guiTexture.pixelInset.height;

        imageX = (int)guiTexture.pixelInset.x;
        imageY = (int)guiTexture.pixelInset.y;

        Rect inset = guiTexture.pixelInset;

        if (name == "Background")
        { // background devient le fond de l'écran
            inset.width = Screen.width;
            inset.height = Screen.height;

            inset.x = -Screen.width / 2;
            inset.y = -Screen.height / 2;
        }
        else
        { // le reste depend de la taille de l'écran ( on effectue une regle de 3 )
            // Sizes were laid out for a 480x320 screen. On a 960-wide screen a 64-wide image
            // becomes 128, and height follows width to keep the aspect ratio.
            inset.width = Screen.width * imageWidth / 480;
            // Divides by imageWidth, so a zero-width inset gives a division by zero.
            inset.height = inset.width * imageHeight / imageWidth;

            inset.x = Screen.width * imageX / 480;
            // X scales with screen width and Y with screen height, so positions move in proportion
            // even when the aspect ratio differs from 480x320.
            inset.y = Screen.height * imageY / 320;

        }

        guiTexture.pixelInset = inset;
	}
}
