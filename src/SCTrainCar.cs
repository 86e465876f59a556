/*
 * Draws one train car sprite, picks a box image by car type and loads it from Resources under
 * "Ship/". It also tests whether a screen touch lands inside the sprite, and on a hit asks the
 * train orders manager to show the orders. Only the first car that wakes is stored as the static
 * instance.
 */
using UnityEngine;

public class SCTrainCar : MonoBehaviour
{

	private sc_kTrainCarsType carType_;
	private sc_kTrainCarsColorType carColor_;

	private string imagePath_;
	private string shadowPath_;

	private SpriteRenderer carSp_;

	private static SCTrainCar trainCar_;

	public int id;

	void Awake()
	{
		// Only the first car registers as the static instance, but every car still keeps its own
		// object and sprite.
		carSp_ = GetComponent<SpriteRenderer> ();
		if (trainCar_ == null) {
			trainCar_ = this;
		} else if (trainCar_ != this) {

		}
	}

	public static SCTrainCar getInstance() {
		return trainCar_;
	}

	public bool init() {
		return true;
	}

	public void completedAnimationSequenceNamed(string name) {
	}

	public void updateCarImage(string path) {
		// An empty path or a bare ".png" counts as no image, and the current sprite stays.
		if (path == string.Empty || path == ".png")
			return;

		// The current sprite is replaced only when the load succeeds.
		Sprite sprite = Resources.Load<Sprite> ("Ship/" + path);

		if (sprite != null) {
			carSp_.sprite = sprite;
		}
	}

	public void updateCarShadowImage(string path) {
		if (path == string.Empty || path == ".png")
			return;

	}

	/// <summary>
	/// Stores both the type and the colour, but only the type chooses the image. For example,
	/// sc_kCropFruitCar loads "Ship/CropFruitBox", and an unlisted type gives an empty path, which
	/// the string overload ignores.
	/// </summary>
	public void updateCarImage(sc_kTrainCarsType carType, sc_kTrainCarsColorType carColor) {
		string imagePath = string.Empty;
		string shadowPath = string.Empty;
		carType_ = carType;
		carColor_ = carColor;

		if (carType == sc_kTrainCarsType.sc_kMakerCar) {
			imagePath = "MakerProductBox";
		} else if (carType == sc_kTrainCarsType.sc_kCropFruitCar) {
			imagePath = "CropFruitBox";
		}
		else if(carType == sc_kTrainCarsType.sc_kAnimalProductCar){
			imagePath = "AnimalProductBox";
		}
		else
		{
			imagePath = string.Empty;
			shadowPath = string.Empty;
		}

		updateCarImage(imagePath);
	}

	public sc_kTrainCarsType getCarType() {
		return carType_;
	}

	public sc_kTrainCarsColorType getCarColor() {
		return carColor_;
	}

	public bool handleSingleTouchEvent(GridPoint modelPoint, Vector2 touchLocation) {
		bool touchStatus = false;

		if (isMyTouch (touchLocation)) {
			SCGameState.sharedGameState(true).getTrainOrdersManager().showTrainOrders (modelPoint);
			touchStatus = true;
		}

		return touchStatus;
	}

	/// <summary>
	/// Converts the screen point to world space and keeps only x and y. The Vector2 becomes z 0, so
	/// a hit also needs the sprite bounds to span z 0.
	/// </summary>
	public bool isMyTouch(Vector2 pixelPoint) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pixelPoint);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		bool touchStatus = carSp_.bounds.Contains(touchPos);

		return touchStatus;
	}

	public SpriteRenderer getCarImage() {
		return carSp_;
	}



}
