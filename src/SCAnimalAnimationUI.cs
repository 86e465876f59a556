using UnityEngine;

public class SCAnimalAnimationUI : MonoBehaviour
{
    private static SCAnimalAnimationUI Instance;
    private string path_;
    private string storeKey_;
    private string currentState_;

    private Animator animator;
    /// <summary>
    /// The animal type.
    /// </summary>
    public sc_kAnimalType animalType_;

    /// <summary>
    /// The parent ref.
    /// </summary>
    private SCUIAnimal parentRef_;

    /// <summary>
    /// Initializes a new instance of the <see cref="SCAnimalAnimationUI"/> class.
    /// </summary>
    public SCAnimalAnimationUI()
    {
        parentRef_ = null;
        currentState_ = string.Empty;
        animalType_ = sc_kAnimalType.sc_kAnimalTypeNone;
    }

    private void Awake()
    {
        // Each new instance replaces the stored one, so getInstance always returns the last animal
        // UI that awoke.
        Instance = this;
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    /// <param name="ccbiName">Ccbi name.</param>
    /// <param name="path">Path.</param>
    public static SCAnimalAnimationUI getInstance(string ccbiName, string path)
    {
        return Instance;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    /// <param name="animalType">Animal type.</param>
    /// <param name="ccbiName">Ccbi name.</param>
    /// <param name="path">Path.</param>
    /// <param name="storeKey">Store key.</param>
    public static SCAnimalAnimationUI getInstance(sc_kAnimalType animalType, string ccbiName, string path, string storeKey)
    {
        SCAnimalAnimationUI animUI;


        // Both branches use the same shared instance. Only the branch where isAnimation is true
        // also runs initAnimData.
        if (SCGameLoader.sharedSCGameLoader().isAnimation(storeKey) == false)
        {
            animUI = getInstance(ccbiName, path);
            animUI.setAnimalType(animalType);
            animUI.setPath(path);
            animUI.setStoreKey(storeKey);
        }
        else
        {
            animUI = Instance;
            animUI.setAnimalType(animalType);
            animUI.setPath(path);
            // Runs after setAnimalType and setPath, because it reads animalType_ and path_.
            animUI.initAnimData();
            animUI.setStoreKey(storeKey);
        }


        return animUI;
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    private bool init()
    {
        return true;
    }

    /// <summary>
    /// Inits the anim data.
    /// </summary>
    public void initAnimData()
    {
        // The sequence name chosen below is kept only in a local, so this method changes no state.
        // Unknown types leave it empty.
        string path = path_;
        string seqName = string.Empty;
        switch (animalType_)
        {
            case sc_kAnimalType.sc_kAnimalTypeHen:
                seqName = "1_4_1_1_1";
                break;
            case sc_kAnimalType.sc_kAnimalTypeCow:
                seqName = "1_4_2_1_1";
                break;
            case sc_kAnimalType.sc_kAnimalTypePig:
                seqName = "1_4_3_1_1";
                break;
            case sc_kAnimalType.sc_kAnimalTypeSheep:
                seqName = "1_4_4_1_1";
                break;
            case sc_kAnimalType.sc_kAnimalTypeGoat:
                seqName = "1_4_5_1_1";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hens the animation done CB.
    /// </summary>
    public void hensAnimationDoneCB()
    {
    }

    /// <summary>
    /// Completeds the animation sequence named.
    /// </summary>
    /// <param name="name">Name.</param>
    public void completedAnimationSequenceNamed(string name)
    {
        // Casts to SCUIPet, so the parent ref must be an SCUIPet whenever a completion arrives.
        if (parentRef_ != null)
        {
            ((SCUIPet)parentRef_).animationCompleteCallback(name);
        }
    }

    /// <summary>
    /// Gets the state of the current.
    /// </summary>
    /// <returns>The current state.</returns>
    public string getCurrentState()
    {
        return currentState_;
    }

    /// <summary>
    /// Gets the name of the animal animation.
    /// </summary>
    /// <returns>The animal animation name.</returns>
    /// <param name="name">Name.</param>
    private string GetAnimalAnimationName(string name)
    {
        switch (name)
        {
            case "1":
                return string.Empty;
            case "2":
                return string.Empty;
            case "3":
                return string.Empty;
            case "4":
                return string.Empty;
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Changes the state.
    /// </summary>
    /// <param name="state">State.</param>
    public void changeState(string state)
    {
        // The state is recorded even when empty, in which case nothing plays.
        currentState_ = state;
        if (state == string.Empty)
        {
            return;
        }
        if (SCGameLoader.sharedSCGameLoader().isAnimation(storeKey_) == false)
        {
            if (animalType_ == sc_kAnimalType.sc_kAnimalTypeHen
                || animalType_ == sc_kAnimalType.sc_kAnimalTypeCow
                || animalType_ == sc_kAnimalType.sc_kAnimalTypeGoat
                || animalType_ == sc_kAnimalType.sc_kAnimalTypePig
                || animalType_ == sc_kAnimalType.sc_kAnimalTypeSheep)
            {
                // Animator states are integers, so state must be numeric text. For example, "2"
                // sets State to 2, while non-numeric text makes int.Parse throw.
                animator.SetInteger("State", int.Parse(state));
            }
        }
        else
        {
            Debug.Log("Change Animation to State : " + state);

            // In this branch no animation plays. The completion callback fires 5 seconds later
            // with the same state name.
            LeanTween.delayedCall(5, () =>
            {
                completedAnimationSequenceNamed(state);
            });


        }
    }

    /// <summary>
    /// Sets the type of the animal.
    /// </summary>
    /// <param name="animType">Animated type.</param>
    public void setAnimalType(sc_kAnimalType animType)
    {
        animalType_ = animType;
    }

    /// <summary>
    /// Gets the type of the animal.
    /// </summary>
    /// <returns>The animal type.</returns>
    public sc_kAnimalType getAnimalType()
    {
        return animalType_;
    }

    /// <summary>
    /// Sets the path.
    /// </summary>
    /// <param name="path">Path.</param>
    public void setPath(string path)
    {
        path_ = path;
    }

    /// <summary>
    /// Gets the path.
    /// </summary>
    /// <returns>The path.</returns>
    public string getPath()
    {
        return path_;
    }

    /// <summary>
    /// Sets the store key.
    /// </summary>
    /// <param name="storeKey">Store key.</param>
    public void setStoreKey(string storeKey)
    {
        storeKey_ = storeKey;
    }

    /// <summary>
    /// Gets the store key.
    /// </summary>
    /// <returns>The store key.</returns>
    public string getStoreKey()
    {
        return storeKey_;
    }

    /// <summary>
    /// Sets the parent ref.
    /// </summary>
    /// <param name="reff">Reff.</param>
    public void setParentRef(SCUIAnimal reff)
    {
        parentRef_ = reff;
    }
}
