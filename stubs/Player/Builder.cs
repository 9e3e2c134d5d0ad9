// Part of the Unity player stand-in: it builds a scene's objects, and the prefabs their fields name, as the
// game's scene and prefab files would hold them. The tables below name the root components of each scene, the
// component each prefab field's prefab carries, the animation clips, the tweens and toggles wired to handlers by
// name, and the sizes of the arrays the game needs filled. Every other empty public field of a component or
// GameObject type gets a blank placeholder object of its type. There is no art: widgets are blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Brametor.Common.UI.HUDs.Impl;
using Brametor.Common.UI.Impl.Components;
using LorvoVan.BrametorCrossword.Context;
using LorvoVan.BrametorCrossword.UI.Scenes;
using LorvoVan.CrosswordBase.Audio;
using LorvoVan.CrosswordBase.UI.Components;
using LorvoVan.CrosswordBase.UI.Entities.Cells;
using LorvoVan.CrosswordBase.UI.Entities.Widgets;
using LorvoVan.CrosswordBase.UI.HUDs;
using LorvoVan.CrosswordBase.UI.Presenters;
using LorvoVan.CrosswordBase.UI.Scenes;
using LorvoVan.CrosswordBase.UI.UseCases.AskUserRatingOrFeedback.Impl;
using UnityEngine;

namespace CrosswordPlayer
{
	public static class Scenes
	{
		public const string Start = "Start";

		/// <summary>The scene the player loads at launch, then each scene the game opens by name.</summary>
		public static void Load(string sceneName)
		{
			var builder = new Builder(false);
			switch (sceneName)
			{
				case Start:
					builder.Root("ContextRef", typeof(BrametorCrosswordContextRef));
					builder.Root("InitialScene", typeof(InitialScene));
					break;
				case "MainMenu":
					builder.Root("MainMenu", typeof(MainMenu));
					break;
				case "PackMenu":
					builder.Root("PackMenu", typeof(PackMenu));
					break;
				case "Gameplay":
					builder.Root("Gameplay", typeof(Gameplay));
					break;
				default:
					Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
					break;
			}
		}
	}

	internal class Builder
	{
		/// <summary>The component that the prefab (or scene object) of a GameObject field carries, by field name.</summary>
		private static readonly Dictionary<string, Type> ObjectFields = new Dictionary<string, Type>
		{
			{ "CrosswordContextPrefab", typeof(BrametorCrosswordContext) },
			{ "UICommonHUDsContainerPrefab", typeof(UICommonHUDsContainer) },
			{ "SingleButtonHUDMessagePrefab", typeof(SingleButtonHUD) },
			{ "TwoButtonHUDMessageHorizontalPrefab", typeof(TwoButtonHUD) },
			{ "TwoButtonHUDMessageVerticalPrefab", typeof(TwoButtonHUD) },
			{ "TwoButtonHUDMessageIncentivizedPrefab", typeof(TwoButtonHUD) },
			{ "TwoButtonHUDTitleMessageIncentivizedPrefab", typeof(TwoButtonHUD) },
			{ "TwoButtonHUDTitleMessageIncentivizedRedPrefab", typeof(TwoButtonHUD) },
			{ "SpinnerHUDPrefab", typeof(SpinnerHUD) },
			{ "SpinnerHUDMessagePrefab", typeof(SpinnerHUD) },
			{ "SpinnerHUDTitleMessagePrefab", typeof(SpinnerHUD) },
			{ "LoadingHUDPrefab", typeof(SpinnerHUD) },
			{ "EmptyHUDPrefab", typeof(EmptyHUD) },
			{ "SuggestPuzzleHUDPrefab", typeof(SuggestPuzzleHUD) },
			{ "AboutHUDPrefab", typeof(AboutHUD) },
			{ "UIRatingHUDPrefab", typeof(UserPositiveNegativeFeedbackHUD) },
			{ "UserPositiveNegativeFeedbackHUDPrefab", typeof(UserPositiveNegativeFeedbackHUD) },
			{ "NewPacksAndShapesHUDPrefab", typeof(CloseButtonHUD) },
			{ "UIPagedPackSetPrefab", typeof(UIPagedPackSetWidget) },
			{ "UIPackSetPrefab", typeof(UIPackSetWidget) },
			{ "UIPackThumbnailPrefab", typeof(UIPackThumbnail) },
			{ "PagedPuzzleSetPrefab", typeof(UIPagedPuzzleSetWidget) },
			{ "UIPuzzleSetPrefab", typeof(UIPuzzleSetWidget) },
			{ "UIPuzzleThumbnailPrefab", typeof(UIPuzzleThumbnail) },
			{ "ThumbnailPlaceholderPrefab", typeof(UIThumbnailPlaceholder) },
			{ "RemoveAdsPrefaceHUDPrefab", typeof(RemoveAdsPrefaceHUD) },
			{ "LoadPuzzleFullscreenHUDPrefab", typeof(LoadPuzzleFullscreenHUD) },
			{ "WalkthroughHUDPrefab", typeof(WalkthroughHUD) },
			{ "LookUpAdPrefaceHUDPrefab", typeof(LookUpAdPrefaceHUD) },
			{ "VignetteHUDPrefab", typeof(VignetteHUD) },
			{ "SettingsHUDPrefab", typeof(GameplaySettingsHUD) },
			{ "SettingsReadonlyHUDPrefab", typeof(GameplaySettingsHUD) },
			{ "PuzzleCompletedPresenter", typeof(UIPuzzleCompletedPresenter) },
			{ "CrossPromotionAdGroupPresenter", typeof(UICrossPromotionAdGroupPresenter) },
			{ "CrossPromotionAdMahjong", typeof(UICrossPromotionAdPresenter) },
			{ "CrossPromotionAdSolitaire", typeof(UICrossPromotionAdPresenter) },
			{ "AskUserRatingOrFeedbackPresenter", typeof(RCUIAskUserRatingOrFeedbackPresenter) },
		};

		/// <summary>Prefabs that are instantiated active; the others wait inactive until the game shows them.</summary>
		private static readonly HashSet<string> ActivePrefabs = new HashSet<string> { "CrosswordContextPrefab" };

		/// <summary>Scene objects that wait inactive until the game shows them, by field name (or holder.field): the
		/// state marks, and the objects that the code sets active only on a condition.</summary>
		private static readonly HashSet<string> HiddenObjects = new HashSet<string>
		{
			"PuzzleCompletedPresenter", "BtRemoveAds", "BtSuggestCrossword", "FilterWalkthroughContainer",
			"EmptyPacksContainerCompleted", "EmptyPacksContainerAllOrUncompleted", "IconSquare", "IconDiamond",
			"SpNewContainer", "SpCheckmark", "SpBuyContainer", "SpProgressContainer", "ShapeSquare", "ShapeDiamond",
			"Checkmark", "ProgressContainer", "CompletedNumberCorner", "UIPuzzleThumbnail.LbTime",
			"NotificationsContainer", "CreditsContainer", "AssistancePanel", "AssistanceOverlay", "SpCellStateAnimationOverlay",
			"CluesContainer", "ControlButtonsContainer", "BtKeyMenu", "BtKeyDelete", "InitialFeedbackContainer",
			"PositiveFeedbackContainer", "NegativeFeedbackContainer",
		};

		/// <summary>The hidden objects that are state marks: the screen print shows them when they are shown.</summary>
		public static readonly HashSet<string> Marks = new HashSet<string>
		{
			"FilterWalkthroughContainer", "EmptyPacksContainerCompleted", "EmptyPacksContainerAllOrUncompleted", "IconSquare",
			"IconDiamond", "SpNewContainer", "SpCheckmark", "SpBuyContainer", "ShapeSquare", "ShapeDiamond", "Checkmark",
			"CompletedNumberCorner", "CrossPromotionAd", "InitialFeedbackContainer", "PositiveFeedbackContainer",
			"NegativeFeedbackContainer",
		};

		/// <summary>Components that a placeholder carries besides its own, by field name.</summary>
		private static readonly Dictionary<string, Type> Extras = new Dictionary<string, Type>
		{
			{ "EmptyPacksContainerCompleted", typeof(TweenAlpha) },
			{ "EmptyPacksContainerAllOrUncompleted", typeof(TweenAlpha) },
		};

		/// <summary>Placeholders that sit inside another placeholder of their owner, by field name.</summary>
		private static readonly (string child, string parent)[] Parents =
		{
			("LbPositiveMessage", "PositiveFeedbackContainer"),
			("LbTime", "TimerContainer"),
			("TgNotifications", "NotificationsContainer"),
			("IntroLbPuzzleTitle", "IntroContainer"),
			("LbBtClearErrors", "BtClearErrors"),
			("SpProgressFill", "SpProgressContainer"),
			("SpProgressFill", "ProgressContainer"),
			("LbBuyPrice", "SpBuyContainer"),
		};

		/// <summary>Tweens that animate another placeholder of their owner, by field name.</summary>
		private static readonly Dictionary<string, string> TweenTargets = new Dictionary<string, string>
		{
			{ "TimerTweenAlpha", "TimerContainer" },
			{ "LineOverlayAnimation", "LineOverlay" },
			{ "LbPointsTweenScale", "LbPoints" },
			{ "SpProgressTweenFill", "SpProgressFill" },
			{ "BtSuggestCrosswordAnim", "BtSuggestCrossword" },
		};

		/// <summary>Tweens whose onFinished calls a handler of the component that holds them.</summary>
		private static readonly Dictionary<string, string> TweenHandlers = new Dictionary<string, string>
		{
			{ "TweenShowFilterMenu", "HandleTweenShowFilterMenuFinished" },
			{ "LineOverlayAnimation", "HandlePacksRefreshedAnimationFinished" },
			{ "FadeIn", "HandleBoxShown" },
			{ "SuggestionContainerFadeOut", "HandleThanksContainerAnimationCompleted" },
		};

		/// <summary>Toggles whose onChange calls a handler of the component that holds them, with the toggle.</summary>
		private static readonly Dictionary<string, string> ToggleHandlers = new Dictionary<string, string>
		{
			{ "TgAssistance", "HandleToggleAssistanceChanged" },
			{ "TgShowErrors", "HandleToggleShowErrorsChanged" },
			{ "TgNotifications", "HandleToggleNotificationsValueChanged" },
			{ "TgSounds", "HandleToggleSoundsValueChanged" },
			{ "TgCellAnimations", "HandleToggleCellAnimationsValueChanged" },
			{ "TgShowClock", "HandleToggleShowClockValueChanged" },
			{ "TgShowAnswerLength", "HandleToggleShowAnswerLengthValueChanged" },
			{ "TgLockCorrectWords", "HandleToggleLockCorrectWordsValueChanged" },
			{ "TgSkipFilledCells", "HandleToggleSkipFilledCellsValueChanged" },
			{ "OtherAuthorToggle", "HandleToggleAuthorTapped" },
		};

		/// <summary>The rows of the gameplay keyboard, by grid field.</summary>
		private static readonly Dictionary<string, string> KeyboardRows = new Dictionary<string, string>
		{
			{ "GridKeyboard_Q_P", "QWERTYUIOP" },
			{ "GridKeyboard_A_L", "ASDFGHJKL" },
			{ "GridKeyboard_Z_M", "ZXCVBNM" },
		};

		/// <summary>The pools of grid cells: enough for a 15x15 puzzle.</summary>
		private const int CellPoolSize = 225;

		private const int ThumbnailSize = 300;
		private const int ScreenWidth = 1080;
		private const int ScreenHeight = 1920;

		private readonly bool asset;
		private readonly Dictionary<Type, Component> shared;

		public Builder(bool asset, Dictionary<Type, Component> shared = null)
		{
			this.asset = asset;
			this.shared = shared ?? new Dictionary<Type, Component>();
		}

		/// <summary>A root object of the scene with its component, wired.</summary>
		public Component Root(string name, Type type)
		{
			return Add(NewObject(name, null), type);
		}

		private GameObject NewObject(string name, GameObject parent)
		{
			if (asset)
			{
				return Player.NewPrefab(name, parent);
			}
			var go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent.transform, false);
			}
			return go;
		}

		private Component Add(GameObject go, Type type)
		{
			Component component = go.GetComponent(type) ?? go.AddComponent(Concrete(type));
			Configure(component, go.name);
			Wire(component);
			return component;
		}

		private static Type Concrete(Type type)
		{
			if (type == typeof(UITweener))
			{
				return typeof(TweenAlpha);
			}
			if (type == typeof(UIRect))
			{
				return typeof(UIWidget);
			}
			if (type == typeof(UIBasicSprite))
			{
				return typeof(UISprite);
			}
			return type;
		}

		/// <summary>What a blank object of each engine or NGUI type needs to behave as the game expects.</summary>
		private void Configure(Component component, string fieldName = null)
		{
			if (component is UIWidget widget)
			{
				// A scene widget fills the screen; a prefab widget has a thumbnail's size.
				widget.width = asset ? ThumbnailSize : ScreenWidth;
				widget.height = asset ? ThumbnailSize : ScreenHeight;
			}
			if (component is UIWidget || component is UIButton)
			{
				component.gameObject.AddComponent<BoxCollider>();
			}
			if (component is UITweener tween)
			{
				tween.enabled = false;
				tween.duration = 0.3f;
			}
			if (component is TweenAlpha fade)
			{
				// A fade shows its widget forward and hides it in reverse; a fade-out the other way round.
				bool fadeOut = fieldName != null && fieldName.Contains("FadeOut");
				fade.from = fadeOut ? 1f : 0f;
				fade.to = fadeOut ? 0f : 1f;
			}
			if (component is UIRoot root)
			{
				root.activeHeight = ScreenHeight;
			}
		}

		private void Wire(Component owner)
		{
			string ns = owner.GetType().Namespace;
			if ((ns == null || ns.StartsWith("UnityEngine", StringComparison.Ordinal)) && !(owner is UIToggle))
			{
				return;
			}
			foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				object value = field.GetValue(owner);
				if (value is UnityEngine.Object existing && existing != null)
				{
					continue;
				}
				if (value != null && !(value is UnityEngine.Object))
				{
					continue;
				}
				if (type == typeof(GameObject))
				{
					field.SetValue(owner, ObjectField(owner, field.Name));
				}
				else if (type.IsArray && typeof(Component).IsAssignableFrom(type.GetElementType()))
				{
					field.SetValue(owner, Pool(owner, field.Name, type.GetElementType()));
				}
				else if (type == typeof(AudioClip) || type == typeof(Font))
				{
					var blank = (UnityEngine.Object)Activator.CreateInstance(type);
					blank.name = field.Name;
					if (blank is AudioClip sound)
					{
						// A blank second of sound.
						sound.length = 1f;
					}
					field.SetValue(owner, blank);
				}
				else if (typeof(Component).IsAssignableFrom(type) && ObjectFields.ContainsKey(field.Name))
				{
					field.SetValue(owner, ObjectField(owner, field.Name).GetComponent(type));
				}
				else if (typeof(Component).IsAssignableFrom(type))
				{
					field.SetValue(owner, ComponentField(owner, field.Name, type));
				}
				else if (type == typeof(EventDelegate) && owner is UIKeyboardButton)
				{
					continue;
				}
			}
			WireHandlers(owner);
			Anchor(owner);
			foreach (var child in Parents)
			{
				FieldInfo field = owner.GetType().GetField(child.child), container = owner.GetType().GetField(child.parent);
				if (field != null && container != null)
				{
					GameObject parent = container.GetValue(owner) is Component c ? c.gameObject : (GameObject)container.GetValue(owner);
					((Component)field.GetValue(owner)).transform.SetParent(parent.transform, false);
				}
			}
		}

		/// <summary>An embedded widget's prefab starts with an empty main container, which its Init sizes; a paged
		/// widget's content container stretches over the main container, as its prefab anchors it.</summary>
		private void Anchor(Component owner)
		{
			if (!asset || !(owner is UIEmbeddedWidget embedded))
			{
				return;
			}
			embedded.MainContainer.width = embedded.MainContainer.height = 0;
			FieldInfo content = owner.GetType().GetField("ContentContainer");
			if (content != null && content.GetValue(owner) is UIWidget contentContainer)
			{
				contentContainer.SetAnchor(embedded.MainContainer.gameObject, 0, 0, 0, 0);
			}
		}

		private GameObject ObjectField(Component owner, string fieldName)
		{
			Type type;
			if (!ObjectFields.TryGetValue(fieldName, out type) && fieldName == "ThumbnailPrefab")
			{
				type = owner.GetType().BaseType.GetGenericArguments()[0];
			}
			if (type == null)
			{
				// A bare object is a container that the game shows when it needs it.
				GameObject container = NewObject(fieldName, owner.gameObject);
				container.SetActive(false);
				return container;
			}
			if (fieldName.EndsWith("Prefab", StringComparison.Ordinal))
			{
				var prefabBuilder = new Builder(true);
				GameObject prefab = Player.NewPrefab(fieldName.Substring(0, fieldName.Length - "Prefab".Length));
				prefabBuilder.Add(prefab, type);
				if (type == typeof(BrametorCrosswordContext))
				{
					// The audio manager lives under the context, so it outlives scene loads with it.
					prefabBuilder.Add(Player.NewPrefab("CrosswordAudioManager", prefab), typeof(CrosswordAudioManager));
					GameObject analytics = Player.NewPrefab("GAv4", prefab);
					analytics.AddComponent<GoogleAnalyticsV4>();
					analytics.SetActive(false);
				}
				prefab.SetActive(ActivePrefabs.Contains(fieldName));
				return prefab;
			}
			GameObject go = NewObject(fieldName, owner.gameObject);
			Add(go, type);
			go.SetActive(!Hidden(owner, fieldName));
			return go;
		}

		private Component ComponentField(Component owner, string fieldName, Type type)
		{
			type = Concrete(type);
			if (type == typeof(Animator))
			{
				Animator animator = owner.gameObject.GetComponent<Animator>() ?? owner.gameObject.AddComponent<Animator>();
				Clips(owner, animator);
				return animator;
			}
			string targetName;
			if (TweenTargets.TryGetValue(fieldName, out targetName))
			{
				FieldInfo target = owner.GetType().GetField(targetName);
				if (target.GetValue(owner) == null)
				{
					target.SetValue(owner, ComponentField(owner, targetName, target.FieldType));
				}
				object animated = target.GetValue(owner);
				Component tween = (animated as GameObject ?? ((Component)animated).gameObject).AddComponent(type);
				Configure(tween, fieldName);
				return tween;
			}
			if (type == typeof(BoxCollider) || type == typeof(AudioSource) || owner is UIToggle || fieldName == "TweenAlpha")
			{
				if (fieldName == "TweenAlpha" && owner.GetComponent<UIPanel>() == null)
				{
					// A widget set's own fade works on the panel that holds it.
					Configure(owner.gameObject.AddComponent<UIPanel>());
				}
				Component same = owner.gameObject.GetComponent(type) ?? owner.gameObject.AddComponent(type);
				Configure(same, fieldName);
				return same;
			}
			if (type == typeof(UIRoot) || type.Name.EndsWith("Appearance", StringComparison.Ordinal))
			{
				Component one;
				if (!shared.TryGetValue(type, out one))
				{
					one = Add(NewObject(type.Name, null), type);
					shared[type] = one;
				}
				return one;
			}
			Component placeholder = Add(NewObject(fieldName, owner.gameObject), type);
			Type extra;
			if (Extras.TryGetValue(fieldName, out extra))
			{
				Configure(placeholder.gameObject.AddComponent(extra));
			}
			placeholder.gameObject.SetActive(!Hidden(owner, fieldName));
			return placeholder;
		}

		private Array Pool(Component owner, string fieldName, Type elementType)
		{
			int size = typeof(UIGridCell).IsAssignableFrom(elementType) ? CellPoolSize : 0;
			Array pool = Array.CreateInstance(elementType, size);
			GameObject container = NewObject(fieldName, owner.gameObject);
			for (int i = 0; i < size; i++)
			{
				pool.SetValue(Add(NewObject(fieldName + i, container), elementType), i);
			}
			return pool;
		}

		/// <summary>Handlers that the prefabs wire by name: tween ends, toggles and keyboard keys.</summary>
		private void WireHandlers(Component owner)
		{
			var behaviour = owner as MonoBehaviour;
			if (behaviour == null)
			{
				return;
			}
			foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				string handler;
				object value = field.GetValue(owner);
				if (value is UITweener tween && TweenHandlers.TryGetValue(field.Name, out handler) && HasMethod(owner, handler))
				{
					tween.onFinished.Add(new EventDelegate(behaviour, handler));
				}
				else if (value is UIToggle toggle && ToggleHandlers.TryGetValue(field.Name, out handler) && HasMethod(owner, handler))
				{
					toggle.onChange.Add(new EventDelegate(behaviour, handler) { parameter = toggle });
				}
				else if (value is UIGrid grid && KeyboardRows.TryGetValue(field.Name, out string letters))
				{
					foreach (char letter in letters)
					{
						Key(grid.gameObject, letter.ToString(), behaviour, "OnBtLetterClicked");
					}
					grid.gameObject.SetActive(false);
				}
			}
			if (owner is GameplayBase gameplay)
			{
				Key(gameplay.BtKeyDelete.gameObject, null, behaviour, "OnBtDeleteClicked");
				Key(gameplay.BtKeyMenu.gameObject, null, behaviour, "OnBtSettingsClicked");
			}
		}

		private void Key(GameObject parent, string letter, MonoBehaviour target, string handler)
		{
			GameObject key = letter == null ? parent : NewObject("Key" + letter, parent);
			if (letter != null)
			{
				Configure(key.AddComponent<UISprite>());
				var label = (UILabel)Add(NewObject("Label", key), typeof(UILabel));
				label.text = letter;
			}
			var button = key.AddComponent<UIKeyboardButton>();
			button.OnClick = new EventDelegate(target, handler) { parameter = key };
		}

		private static bool Hidden(Component owner, string fieldName)
		{
			return HiddenObjects.Contains(fieldName) || HiddenObjects.Contains(owner.GetType().Name + "." + fieldName);
		}

		private static bool HasMethod(Component owner, string name)
		{
			return owner.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance) != null;
		}

		/// <summary>The clip an animator plays when its object is shown, and the one it plays on a bool change.</summary>
		private static void Clips(Component owner, Animator animator)
		{
			const float shown = 0.3f;
			if (owner is LoadPuzzleFullscreenHUD)
			{
				animator.clipEvents.Add(new AnimationEvent("HandleShowHUDAnimationStart", 0f));
				animator.clipEvents.Add(new AnimationEvent("HandleShowHUDAnimationEnd", shown));
				animator.boolEvents.Add(new AnimationEvent("HandleLoadPuzzleFullscreenDismissAnimationStart", 0f));
				animator.boolEvents.Add(new AnimationEvent("HandleLoadPuzzleFullscreenDismissAnimationEnd", shown));
			}
			else if (owner is VignetteHUD)
			{
				animator.clipEvents.Add(new AnimationEvent("PlayVignetteSound", 0f));
				animator.clipEvents.Add(new AnimationEvent("HandleVignetteShown", shown));
				animator.boolEvents.Add(new AnimationEvent("HandleVignetteDismissed", shown));
			}
			else if (owner is WalkthroughHUD)
			{
				animator.clipEvents.Add(new AnimationEvent("HandleShowHUDAnimationStart", 0f));
				animator.clipEvents.Add(new AnimationEvent("HandleAssistanceStepShown", shown));
				animator.clipEvents.Add(new AnimationEvent("HandleShowHUDAnimationEnd", shown * 2));
				animator.boolEvents.Add(new AnimationEvent("HandleAssistanceStepDismissed", 0f));
				animator.boolEvents.Add(new AnimationEvent("HandleShowHUDAnimationStart", shown));
			}
			else if (owner is HUD)
			{
				animator.clipEvents.Add(new AnimationEvent("HandleShowHUDAnimationStart", 0f));
				animator.clipEvents.Add(new AnimationEvent("HandleShowHUDAnimationEnd", shown));
			}
		}
	}
}
