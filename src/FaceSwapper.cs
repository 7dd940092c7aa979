/*
 * Chooses the head sprite, position and horizontal flip of a player's face from the facing
 * reported by a PlayerDirection and from the current FaceMode. InitializeHeads builds private
 * copies of five Head records and loads their sprites from a Resources path, from a PNG file on
 * disk, or, for the back head, from a shared back-sprite collection. UpdateFace applies the
 * choice. LateUpdate calls it only when the facing changes, and ChangeFaceMode calls it when the
 * mode changes. InitializeFrontHeadOnly instead fixes the front face once and disables both this
 * component and the direction component, so no per-frame swapping follows.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Awake and LateUpdate also run in the editor outside play mode, so the face follows facing
/// changes there too.
/// </summary>
[ExecuteInEditMode]
public class FaceSwapper : MonoBehaviour {
	/// <summary>
	/// Expressions replace the sprite only on side and front facings; every north facing shows the
	/// back sprite whatever the mode.
	/// </summary>
	public enum FaceMode{
		normal,
		expression1,
		expression2
	}
	private FaceMode faceMode;

	public Head back;
	public Head side;
	public Head front;
	public Head exp1;
	public Head exp2;

	public SpriteRenderer renderer;
	public Transform faceTransform;
	public PlayerDirection direction;

	/// <summary>
	/// The last facing seen by LateUpdate; UpdateFace reads it to decide the flip for plain South
	/// and North.
	/// </summary>
	private FacingDirection previousDirection;

	/// <summary>
	/// An x scale of -1 mirrors the face; each reversed facing (NorthEast, East, SouthEast) pairs
	/// it with the Head's offsetReversed, and the other facings pair scale 1 with offset.
	/// </summary>
	private Vector3 scaleNormal = new Vector3 (1, 1, 1);
	private Vector3 scaleReverse = new Vector3 (-1, 1, 1);

	/// <summary>
	/// Applies the front head's offset, unflipped scale and sprite once, then disables this
	/// component and the direction component so LateUpdate no longer swaps the face.
	/// </summary>
	public void InitializeFrontHeadOnly(BasketPlayer player){
		initializeHead(out front,player.frontHead);
		faceTransform.localPosition = front.offset;
		faceTransform.localScale = scaleNormal;
		renderer.sprite = front.HeadSprite;
		this.enabled = false;
        direction.enabled = false;
	}

	/// <summary>
	/// Each argument is copied into a new Head, so reassigning fields of the passed records
	/// afterwards does not change the stored heads.
	/// </summary>
	public void InitializeHeads(Head backTmp, Head sideTmp, Head frontTmp, Head exp1Tmp, Head exp2Tmp){
        initializeHead(out back, backTmp, true);
		initializeHead(out side,sideTmp);
		initializeHead(out front,frontTmp);
		initializeHead(out exp1,exp1Tmp);
		initializeHead(out exp2,exp2Tmp);
	}

    /// <summary>
    /// Always assigns a fresh Head. When HeadLocation is null, only the location and offsets are
    /// copied and HeadSprite is not set. A location containing "PlayerHeads" is read as a file
    /// path, or for the back head replaced by backSprites[tmp.backFaceIndex]; any other location is
    /// loaded as a Resources path.
    /// </summary>
    private void initializeHead(out Head head,Head tmp,bool isBack = false){
		head = new Head ();
		head.HeadLocation = tmp.HeadLocation;
		head.offset = tmp.offset;
		head.offsetReversed = tmp.offsetReversed;

		string location = tmp.HeadLocation;
		if (location != null) {
			if (location.Contains("PlayerHeads")) {
	            if (isBack)
	            {
	                head.HeadSprite = BodyMaterialsCollectionBox.Instance.backSprites[tmp.backFaceIndex];
	            }
	            else
	            {
	                // LoadPNG returns null for a missing file; the sprite then stays null.
	                Texture2D tex = LoadPNG(tmp.HeadLocation);
	                if (tex != null) {
				        head.HeadSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	                }
	            }
			} else {
				head.HeadSprite = Resources.Load<Sprite> (tmp.HeadLocation);
			}
		}
	}

	/// <summary>
	/// The 2x2 size is only a starting size, because LoadImage resizes the texture to the decoded
	/// image; the texture is created without mipmaps.
	/// </summary>
	public Texture2D LoadPNG(string filePath) {

		Texture2D tex = null;

		if (File.Exists(filePath)) {

			byte[] fileData = File.ReadAllBytes(filePath);

			tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			tex.mipMapBias = -0.5f;
			tex.anisoLevel = 9;
			tex.LoadImage(fileData);


		}
		return tex;
	}

	public FaceMode CurrentFaceMode(){
		return faceMode;
	}
	
	/// <summary>
	/// Starts in normal mode and draws the current facing; previousDirection has not been set by
	/// LateUpdate yet, so the South and North branches see its default value.
	/// </summary>
	void Awake(){
		faceMode = FaceMode.normal;
		UpdateFace ();
	}

	/// <summary>
	/// Refreshes only when the facing changes, so mode changes must go through ChangeFaceMode to
	/// show. previousDirection is stored after UpdateFace, which lets the South and North
	/// branches see the old facing.
	/// </summary>
	void LateUpdate(){
		if (previousDirection != direction.facingDirection) {
			UpdateFace ();
		}
		previousDirection = direction.facingDirection;
	}

	public void ClearRenderer()
    {
		renderer.sprite = null;
	}

	/// <summary>
	/// Once LateUpdate has run for the current facing, previousDirection equals it, so a mode
	/// change while facing South or North keeps the existing position and flip and only swaps the
	/// sprite.
	/// </summary>
	public void ChangeFaceMode(FaceMode mode){
		faceMode = mode;
		UpdateFace ();
	}

	/// <summary>
	/// Maps NorthEast, NorthWest and North to back, East and West to side, and SouthEast, SouthWest
	/// and South to front. Example: moving from SouthEast to South keeps front.offsetReversed and
	/// scale (-1,1,1); arriving at South from any other facing leaves the position and scale as
	/// they were. A facing outside these eight changes nothing.
	/// </summary>
	public void UpdateFace(){
		//+++++++++++++ back
		if (direction.facingDirection == FacingDirection.NorthEast) {
			faceTransform.localScale = scaleReverse;
			faceTransform.localPosition = back.offsetReversed;
			renderer.sprite = back.HeadSprite;
		} else if (direction.facingDirection == FacingDirection.NorthWest) {
			faceTransform.localScale = scaleNormal;
			faceTransform.localPosition = back.offset;
			renderer.sprite = back.HeadSprite;
		} else if (direction.facingDirection == FacingDirection.East) {
			faceTransform.localScale = scaleReverse;
			faceTransform.localPosition = side.offsetReversed;
			if (faceMode == FaceMode.expression1) {
				renderer.sprite = exp1.HeadSprite;
			} else if (faceMode == FaceMode.expression2) {
				renderer.sprite = exp2.HeadSprite;
			} else {
				renderer.sprite = side.HeadSprite;
			}
		} else if (direction.facingDirection == FacingDirection.West) {
			faceTransform.localScale = scaleNormal;
			faceTransform.localPosition = side.offset;
			if (faceMode == FaceMode.expression1) {
				renderer.sprite = exp1.HeadSprite;
			} else if (faceMode == FaceMode.expression2) {
				renderer.sprite = exp2.HeadSprite;
			} else {
				renderer.sprite = side.HeadSprite;
			}
		} else if (direction.facingDirection == FacingDirection.SouthEast) {
			faceTransform.localScale = scaleReverse;
			faceTransform.localPosition = front.offsetReversed;
			if (faceMode == FaceMode.expression1) {
				renderer.sprite = exp1.HeadSprite;
			} else if (faceMode == FaceMode.expression2) {
				renderer.sprite = exp2.HeadSprite;
			} else {
				renderer.sprite = front.HeadSprite;
			}
		} else if (direction.facingDirection == FacingDirection.SouthWest) {
			faceTransform.localScale = scaleNormal;
			faceTransform.localPosition = front.offset;
			if (faceMode == FaceMode.expression1) {
				renderer.sprite = exp1.HeadSprite;
			} else if (faceMode == FaceMode.expression2) {
				renderer.sprite = exp2.HeadSprite;
			} else {
				renderer.sprite = front.HeadSprite;
			}
		} else if (direction.facingDirection == FacingDirection.South) {
			if (previousDirection  == FacingDirection.SouthEast) {
				faceTransform.localPosition = front.offsetReversed;
				faceTransform.localScale = scaleReverse;
			} else if (previousDirection == FacingDirection.SouthWest) {
				faceTransform.localPosition = front.offset;
				faceTransform.localScale = scaleNormal;
			}
			if (faceMode == FaceMode.expression1) {
				renderer.sprite = exp1.HeadSprite;
			} else if (faceMode == FaceMode.expression2) {
				renderer.sprite = exp2.HeadSprite;
			} else {
				renderer.sprite = front.HeadSprite;
			}
		} else if (direction.facingDirection == FacingDirection.North) {
			// North keeps the flip of the last north diagonal, like South does for the front.
			if (previousDirection  == FacingDirection.NorthEast) {
				faceTransform.localPosition = back.offsetReversed;
				faceTransform.localScale = scaleReverse;
			} else if (previousDirection == FacingDirection.NorthWest) {
				faceTransform.localPosition = back.offset;
				faceTransform.localScale = scaleNormal;
			}
			renderer.sprite = back.HeadSprite;
		}
	}
}
