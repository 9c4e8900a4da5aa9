/*
 * Runs a stack-based menu system whose menus are read from the "menus" XML file: Awake builds one
 * view per menu and records the left, right and center anchor positions. LoadMenu pushes a menu
 * onto the navigation stack, disables the old view and starts the scroll coroutine, which slides
 * and cross-fades both views together with the shared title. Update turns menu-action input into
 * single-step item changes, selection and Back, but only while no scroll, processing flag or pause
 * is active. The other public methods launch story, tutorial or level select, resume play and
 * store game or graphics options.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
		/// <summary>
		/// View currently shown; null after Deactivate, which makes Update ignore input.
		/// </summary>
		public MenuHandler currentMenuView;

		private Menu currentMenu;
		/// <summary>
		/// View being scrolled out, set by LoadMenu just before the scroll starts.
		/// </summary>
		private MenuHandler priorMenuView;

		private Vector3 positionHiddenLeft;
		private Vector3 positionHiddenRight;
		private Vector3 positionCenter;

		/// <summary>
		/// True when navigating forward, so the old view leaves to the left and the new one enters
		/// from the right; a back navigation sets it false, which mirrors both.
		/// </summary>
		private bool toLeft;
		/// <summary>
		/// Set for the whole scroll coroutine; Update ignores input while it is true.
		/// </summary>
		private bool scrolling;

		/// <summary>
		/// Scroll length in real-time seconds.
		/// </summary>
		public float duration = 0.5f;

		/// <summary>
		/// Fraction of the scroll used by each fade: the old view fades out over the first part and
		/// the new view fades in over the last part.
		/// </summary>
		public float minFadeDurationPct = 0.5f;

		private float startTime;

		/// <summary>
		/// While other code holds this true, Update ignores all menu input.
		/// </summary>
		public bool processing;

		public float DELTA_Y = 34;

		/// <summary>
		/// Menus visited, with the current one on top; Back needs at least two entries.
		/// </summary>
		private Stack<Menu> m_navigation;
		protected LocalizedText		m_title;
		protected tk2dSprite m_titleBar;

		public Dictionary<string, Menu> m_menus;
		public bool 					m_AutomaticLoadMenus = true;

		private bool m_paused = false;

		/// <summary>
		/// Axis values from the last processed frame, used to detect the frame on which a direction
		/// first crosses the threshold.
		/// </summary>
		private float m_OldleftStickLeftValue = 0.0f;
		private float m_OldleftStickRightValue = 0.0f;
		private float m_OldleftStickUpValue = 0.0f;
		private float m_OldleftStickDownValue = 0.0f;

		public Transform m_TitleAnchor;

		/// <summary>
		/// Searches the scene with FindObjectOfType on every read.
		/// </summary>
		public static MenuManager instance {
			get
			{
				return FindObjectOfType<MenuManager>();
			}
			private set {
			}
		}

		void Awake () {		
				instance = this;
				m_navigation = new Stack<Menu>();

				// The title anchor falls back from the serialized field to a child named
				// AnchorTitle and then to this transform, so the title lookup below always has a
				// parent to search.
				if (m_TitleAnchor == null)
				{
						m_TitleAnchor = transform.FindChild("AnchorTitle");
				}

				if (m_TitleAnchor == null)
				{
						m_TitleAnchor = transform;
				}

				// Title and bar must be found before SetTitle, which writes to both.
				m_title = m_TitleAnchor.FindChild("Title").GetComponent<LocalizedText>();
				m_titleBar = m_title.transform.FindChild("Bar").GetComponent<tk2dSprite>();
				SetTitle( string.Empty );
				
				// Load Menus
				loadMenus();

				// Only x and z of these anchors are used by scroll; each view keeps its own y.
				positionHiddenLeft = transform.FindChild("AnchorLeft").localPosition;
				positionHiddenRight = transform.FindChild("AnchorRight").localPosition;
				positionCenter = transform.FindChild("AnchorCenter").localPosition;
		}

		/// <summary>
		/// With a_Instant it jumps straight to the end state; otherwise it animates for duration
		/// seconds of real time, so it still runs when Time.timeScale is zero.
		/// </summary>
		IEnumerator scroll(bool a_Instant = false) {
				scrolling = true;
				startTime = Time.realtimeSinceStartup;

				//obtain offsetted 
				Vector3 tmpPositionHiddenLeftPrior = Vector3.zero;
				Vector3 tmpPositionHiddenRightPrior = Vector3.zero;
				Vector3 tmpPositionCenterPrior = Vector3.zero;

				// Copies the anchors with each view's own y, so views offset vertically by
				// m_deltaY slide sideways without jumping.
				if (priorMenuView != null) {
						tmpPositionHiddenLeftPrior = positionHiddenLeft;
						tmpPositionHiddenLeftPrior.y = priorMenuView.transform.localPosition.y;
						tmpPositionHiddenRightPrior = positionHiddenRight;
						tmpPositionHiddenRightPrior.y = priorMenuView.transform.localPosition.y;
						tmpPositionCenterPrior = positionCenter;
						tmpPositionCenterPrior.y = priorMenuView.transform.localPosition.y;
				}

				Vector3 tmpPositionHiddenLeftCurrent = positionHiddenLeft;
				tmpPositionHiddenLeftCurrent.y = currentMenuView.transform.localPosition.y;
				Vector3 tmpPositionHiddenRightCurrent = positionHiddenRight;
				tmpPositionHiddenRightCurrent.y = currentMenuView.transform.localPosition.y;
				Vector3 tmpPositionCenterCurrent = positionCenter;
				tmpPositionCenterCurrent.y = currentMenuView.transform.localPosition.y;

				if (!a_Instant)
				{
						setAlpha(0.0f);

						SetTitle( currentMenu.m_label );
					
						// t grows from 0 toward 1 over the scroll.
						while (Time.realtimeSinceStartup - startTime < duration) {
								float t = (Time.realtimeSinceStartup - startTime) / duration;

								if (priorMenuView != null) {
										// The old view fades out over the first minFadeDurationPct
										// of the scroll: with 0.5, t = 0.25 gives alpha 0.5 and
										// any t from 0.5 on gives 0.
										priorMenuView.setAlpha(t < minFadeDurationPct ? 1.0f - t / minFadeDurationPct : 0.0f);
										priorMenuView.transform.localPosition = Vector3.Lerp(tmpPositionCenterPrior, toLeft ? tmpPositionHiddenLeftPrior : tmpPositionHiddenRightPrior, t);
								}

								// Title and new view fade in over the last minFadeDurationPct:
								// with 0.5 the factor is 2t - 1, so t = 0.75 gives 0.5 and t near
								// 1 gives about 1, while before t = 0.5 it stays 0.
								float factor = (t > (1.0f - minFadeDurationPct)) ? ((1.0f - (1.0f/minFadeDurationPct)) + t / minFadeDurationPct) : 0.0f;
								setAlpha(factor);
								currentMenuView.setAlpha(factor);
								currentMenuView.transform.localPosition = Vector3.Lerp(toLeft ? tmpPositionHiddenRightCurrent : tmpPositionHiddenLeftCurrent, tmpPositionCenterCurrent, t);
								yield return new WaitForEndOfFrame();
						}
				}

				// The loop's last frame ends with t below 1, so both views are set to their exact
				// end positions and alphas here.
				if (priorMenuView) {
						priorMenuView.setAlpha(0.0f);
						priorMenuView.transform.localPosition = toLeft ? tmpPositionHiddenLeftPrior : tmpPositionHiddenRightPrior;
				}

				//Set alpha and position to this menu
				currentMenuView.setAlpha(1.0f);
				currentMenuView.transform.localPosition = tmpPositionCenterCurrent;

				scrolling = false;
		}

	/// <summary>
	/// Input is read only when a view exists and nothing is scrolling, processing, paused or
	/// listening through defaultActions.
	/// </summary>
	void Update() {
			if( null != currentMenuView
					&& !scrolling
					&& !processing      
					&& !m_paused
					&& !PermanentGameProperties.instance.defaultActions.m_Listening
					) {

					float _up               = PermanentGameProperties.instance.menuActions.Up.Value;
					float _down             = PermanentGameProperties.instance.menuActions.Down.Value;
					float _left             = PermanentGameProperties.instance.menuActions.Left.Value;
					float _right            = PermanentGameProperties.instance.menuActions.Right.Value;
					// A press counts only on the frame a value reaches STICK_PRECISION after being
					// between 0 and STICK_PRECISION on the last processed frame, so holding a
					// direction moves just one step.
					bool _upPressed         = (_up      > 0.0f) && (m_OldleftStickUpValue >= 0.0f) && (m_OldleftStickUpValue < ConstantDefs.STICK_PRECISION) && (_up >= ConstantDefs.STICK_PRECISION);
					bool _downPressed       = (_down    > 0.0f) && (m_OldleftStickDownValue >= 0.0f) && (m_OldleftStickDownValue < ConstantDefs.STICK_PRECISION) && (_down >= ConstantDefs.STICK_PRECISION);
					bool _leftPressed       = (_left    > 0.0f) && (m_OldleftStickLeftValue >= 0.0f) && (m_OldleftStickLeftValue < ConstantDefs.STICK_PRECISION) && (_left >= ConstantDefs.STICK_PRECISION);
					bool _rightPressed      = (_right   > 0.0f) && (m_OldleftStickRightValue >= 0.0f) && (m_OldleftStickRightValue < ConstantDefs.STICK_PRECISION) && (_right >= ConstantDefs.STICK_PRECISION);

					// A direction must also be strictly larger than both crossing axes, so a
					// diagonal with equal values triggers none of them.
					_downPressed            = _downPressed    && Mathf.Abs(_down)  > Mathf.Abs(_left)     && Mathf.Abs(_down)  > Mathf.Abs(_right);
					_upPressed              = _upPressed      && Mathf.Abs(_up)    > Mathf.Abs(_left)     && Mathf.Abs(_up)    > Mathf.Abs(_right);
					_leftPressed            = _leftPressed    && Mathf.Abs(_left)  > Mathf.Abs(_down)     && Mathf.Abs(_left)  > Mathf.Abs(_up);
					_rightPressed           = _rightPressed   && Mathf.Abs(_right) > Mathf.Abs(_down)     && Mathf.Abs(_right) > Mathf.Abs(_up);

					if (_upPressed || _downPressed) {
						if ( _downPressed ) {
								// The sound plays only when changeItem reports that the selection
								// moved.
								if (currentMenuView.changeItem(1)) {
										SoundManager.instance.play(41);
								}
						} else if (_upPressed) {
								if (currentMenuView.changeItem(-1)) {
										SoundManager.instance.play(41);
								}
						}
					}

					if ( _leftPressed || _rightPressed ) {
							// Left and right adjust the current item only if it is numeric, enum
							// or custom-categories, checked in that order.
							if (currentMenuView.isCurrentItemNumeric()) {
									if (_leftPressed) {
											currentMenuView.changeNumericItem (-1);
											SoundManager.instance.play (41);
									} else if (_rightPressed) {
											currentMenuView.changeNumericItem (1);
											SoundManager.instance.play (41);
									}
							} else if (currentMenuView.isCurrentItemEnum()) {
									if (_leftPressed) {
											currentMenuView.changeEnumItem (-1);
											SoundManager.instance.play (41);
									} else if (_rightPressed) {
											currentMenuView.changeEnumItem (1);
											SoundManager.instance.play (41);
									}
							} else if( currentMenuView.isCurrentItemCustomCategories() )
							{
									if( _leftPressed ) {
											currentMenuView.changeCustomCategoriesItem(-1);
											SoundManager.instance.play(41);
									}
									else if( _rightPressed ) {
											currentMenuView.changeCustomCategoriesItem(1);
											SoundManager.instance.play(41);
									}
							}
					}
				
					// Jump selects the current item unless it is numeric, or an enum other than
					// the language item.
					if (PermanentGameProperties.instance.menuActions.Jump.WasPressed && !currentMenuView.isCurrentItemNumeric()) {
							if( !currentMenuView.isCurrentItemEnum() || currentMenuView.isCurrentItemLanguage() ) { //Excluse any enum items like resolution divider
								currentMenuView.selectItem();
							}
					}

					// This overrides custom categories as back in the options menu
					if (currentMenuView.m_backAvailable && PermanentGameProperties.instance.menuActions.Shield.WasPressed &&  m_navigation.Count > 1) {
							// Guarded by a stack count above one, since Back pops two entries.
							Back();
					}

					// Stored only on processed frames, so input during a scroll or pause does not
					// update the edge state.
					m_OldleftStickLeftValue     = _left;
					m_OldleftStickRightValue    = _right;
					m_OldleftStickUpValue       = _up;
					m_OldleftStickDownValue     = _down;
			}
	}

		/// <summary>
		/// Enables the current view without a current menu, so IsShowing reports false.
		/// </summary>
		public void LoadMenu() {
				currentMenu = null;
				currentMenuView.Enable();
		}

		/// <summary>
		/// a_back only mirrors the scroll direction; the stack still grows by one. An unknown name
		/// throws KeyNotFoundException at the dictionary lookup, and the sound plays only on
		/// animated loads.
		/// </summary>
		public void LoadMenu(string a_name, bool a_back = false, bool a_Instant = false) {
				toLeft = !a_back;

				priorMenuView = currentMenuView; //save prior view
				if (priorMenuView)
				{
						priorMenuView.Disable(); //and disable it
				}

				currentMenu = m_menus[a_name];
				currentMenuView = currentMenu.m_view;
				currentMenuView.Enable(); //enable the new one

				// Pushed after switching, so the top of the stack always matches currentMenu.
				m_navigation.Push(currentMenu);

				if (!a_Instant) {
						SoundManager.instance.play(15);
				}
				startScrolling(a_Instant);
		}

		/// <summary>
		/// Clearing both references makes IsShowing false and stops Update until the next LoadMenu.
		/// </summary>
		public void Deactivate() {
				if (currentMenuView != null) {
						currentMenuView.Disable();
						currentMenuView.setAlpha(0);
						currentMenu = null;
						currentMenuView = null;
				}
		}

		/// <summary>
		/// Each call starts a new coroutine; the scrolling flag only blocks input, not a second
		/// call.
		/// </summary>
		public void startScrolling(bool a_Instant = false) {
				StartCoroutine(scroll(a_Instant));		
		}
		
		/// <summary>
		/// Dictionary.Add throws if two parsed menus share the same m_name.
		/// </summary>
		private void loadMenus() {
				m_menus = new Dictionary<string, Menu>();
				XMLParser parser = new XMLParser(false);

				//load menus from xml
				List<Menu> menus = parser.XML_parseFile<Menu>("menus", "m_");

				foreach (Menu menu in menus) {
						m_menus.Add(menu.m_name, menu);

						//generate menu views
						if (m_AutomaticLoadMenus) {
								// Each view is a copy of the Menu prefab under the Menus child,
								// moved down by m_deltaY and kept invisible until scroll fades it
								// in; when m_AutomaticLoadMenus is false, m_view is left as
								// parsed.
								GameObject go = (GameObject)Instantiate(Resources.Load("Menu"), Vector3.zero, Quaternion.identity);
								go.transform.SetParent(transform.FindChild("Menus"), false);
								go.transform.localPosition += Vector3.down * menu.m_deltaY;
								MenuHandler menuHandler = go.GetComponent<MenuHandler>();
								menuHandler.Initialize(menu);
								menuHandler.setAlpha(0);
								menu.m_view = menuHandler;
						}
				}
		}

		public void LaunchStory()
		{
			// A missing saved chapter reads as 1, so a first launch starts a new story instead of
			// opening the Story menu.
			if(PlayerPrefs.GetInt(ConstantDefs.STORY_CHAPTER,1) == 1)
			{
				NewStory();
			}
			else
			{
				LoadMenu("Story");
			}
		}

		public void LaunchLevelSelect()
		{
				PermanentGameProperties.instance.m_DirectToLevelSelect = true;
				currentMenuView.quitAndLoadScene("CharacterSelect", null);
		}

		public void NewStory()
		{
				// Resets the chapter to 1 before loading it.
				PermanentGameProperties.instance.SetStoryChapter( 1 );
				ContinueStory();
		}

		public void ContinueStory()
		{
				PermanentGameProperties.instance.LoadStoryChapter();
				// The overlay is set to transparent black and faded to opaque over 0.25 s while
				// sound 20 fades; the scene changes only in the fade's completion callback.
				SpriteCameraFade spriteFader = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade> ();
				SoundManager.instance.fade(20, 0.25f, false);
				spriteFader.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
				spriteFader.StartFade(new Color(0.0f, 0.0f, 0.0f, 1.0f), 0.25f, () => {
					SoundManager.instance.stop(20);
					SceneManager.LoadScene ("Story" );
				});
		}

		public void LaunchTutorial()
		{
			// Force Tutorial variables
			PermanentGameProperties.instance.SetValue("team", "false");
			// Four slots: player 0 uses character 0 on team 0, player 1 is a CPU with character 2
			// on team 1, and slots 2 and 3 are off with -1 or null.
			PermanentGameProperties.instance.playerCharacters = new int[] {0,2,-1,-1};
			PermanentGameProperties.instance.playerTeams = new int[] {0,1,-1,-1};
			PermanentGameProperties.instance.teams = new int [][] {new int[]{0},new int[]{1},null,null};
			PermanentGameProperties.instance.playerModes = new CharacterSelectorMode[] {CharacterSelectorMode.PLAYER,CharacterSelectorMode.CPU,CharacterSelectorMode.OFF,CharacterSelectorMode.OFF}; // Human player vs cpu
			PermanentGameProperties.instance.cpuLevels = new CPULevel[4];
			// Player 0 is driven by the menu actions, the same input used to navigate here.
			PermanentGameProperties.instance.playerActions[0] = PermanentGameProperties.instance.menuActions;

			SpriteCameraFade spriteFader = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade> ();
			SoundManager.instance.fade(20, 0.25f, false);
			spriteFader.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
			spriteFader.StartFade(new Color(0.0f, 0.0f, 0.0f, 1.0f), 0.25f, () => {
				SceneManager.LoadScene (PermanentGameProperties.instance.GetValue("levelScene"));
			});
			
		}
		
		public void QuitGame() {
				Application.Quit();
		}

		public void ResumeGame() {
				// Resumes the match unless it is over; without a PlayerManager, the StoryManager
				// is resumed instead.
				PlayerManager playerManager = FindObjectOfType<PlayerManager>();
				if (playerManager != null)
				{
						if( playerManager.getCurrentState() != ConstantDefs._MATCH_MAKING_STATES.GAME_OVER ) {
								playerManager.resume();
						}
				}
				else
				{
						StoryManager storyManager = FindObjectOfType<StoryManager>();
						storyManager.resume();
				}
		}

		/// <summary>
		/// Pops the current menu, then the previous one, which LoadMenu pushes again: a stack of
		/// Main then Options ends as just Main, scrolled back.
		/// </summary>
		public void Back() {
				m_navigation.Pop();
				LoadMenu(m_navigation.Pop().m_name, true);
		}

		public void Pause(bool a_value)
		{
			// While paused, Update ignores input.
			m_paused = a_value;
			// Cursor is visible only if paused
			currentMenuView.SetCursorVisible( !m_paused ); 
		}

		public void AppendToMenuOptions(string a_menu, List<string> a_suffixes)
		{
				// Suffix i is appended to item i, so a_suffixes needs no more entries than the
				// view has items; null or empty entries are skipped.
				Menu			menu = m_menus[a_menu];

				for( int i = 0; i < a_suffixes.Count; ++i )
				{
						if( false == string.IsNullOrEmpty( a_suffixes[i] ) )
						{
								float		width = menu.m_view.m_items[i].LeftAnchor().x;
								menu.m_view.m_items[i].UpdateTextMesh( menu.m_view.m_items[i].textMesh.m_text.text + a_suffixes[i] );
								// Moving the item by the opposite of the left anchor's shift keeps
								// its left edge in place: an anchor going from -50 to -60 gives
								// -10, so the item moves 10 to the right.
								float		newWidth = menu.m_view.m_items[i].LeftAnchor().x - width;
								menu.m_view.m_items[i].transform.position += ( Vector3.left * newWidth );
						}
				}
		}

		public bool IsShowing()
		{
				return currentMenu != null && currentMenuView != null;
		}

		public void SetTitle( string a_Title )
		{
				// An empty title clears the text but leaves the bar scale unchanged.
				if( string.IsNullOrEmpty( a_Title ) )
				{
						m_title.UpdateParameters( string.Empty );
				}
				else
				{
						m_title.UpdateParameters( a_Title );
						// The bar's x scale is half of one plus the localized text width, and y
						// and z are 0.5: a width of 3 gives (2, 0.5, 0.5).
						m_titleBar.scale = (Vector3.one  + ( Vector3.right * ( m_title.m_text.GetEstimatedMeshBoundsForString( LocalizationManager.instance.LocalizeText( a_Title ) ) ).size.x ) ) / 2.0f;
				}
		}

		public	void	setAlpha( float alpha )
		{
			// Only the alpha of the title text and bar changes; their colors stay.
			Color color = m_title.m_text.color;
			color.a = alpha;
			m_title.m_text.color = color;
			
			color = m_titleBar.color;
			color.a = alpha;
			m_titleBar.color = color;
		}

		public	void	ApplyGameOptions()
		{
				CustomEnumMenuItem		menuItem = (CustomEnumMenuItem)currentMenuView.GetMenuItemByName( ConstantDefs.FIELD_LANGUAGE );
				// Language is captured before the reload so the callback can apply it once the
				// scene restarts.
				int language = menuItem.currentValue;
				PermanentGameProperties.instance.SetValue(ConstantDefs.FIELD_LANGUAGE, language.ToString(), true);

				menuItem = (CustomEnumMenuItem)currentMenuView.GetMenuItemByName( ConstantDefs.FIELD_TIPS );
				PermanentGameProperties.instance.SetValue( ConstantDefs.FIELD_TIPS, menuItem.getCurrentValue().ToString(), true );

				// Save Changes
				PermanentGameProperties.instance.SaveOptionsToCloud();

				// Resume is done when the first screen is loaded, so, no need to do anything special when we hit resume but if we change language
				// We need to load the scene again to apply language changes
				currentMenuView.quitAndLoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, () =>
				{
						// Runs after the active scene has been loaded again.
						LocalizationManager.instance.ChangeLanguage(language);
				});
		}

		public void	ApplyGraphicsOptions()
		{
				// Resolution indexes the parallel width and height tables; a Windowed value of 0
				// means full screen.
				int resDivider = currentMenuView.GetMenuItemByName("Resolution").currentValue;
				int fullScreen = currentMenuView.GetMenuItemByName("Windowed").currentValue;
				PermanentGameProperties.instance.SetValue("Resolution", resDivider.ToString(), true);
				PermanentGameProperties.instance.SetValue("Resolution_Width", ConstantDefs.RESOLUTION_WIDTHS[resDivider].ToString(), true );
				PermanentGameProperties.instance.SetValue("Resolution_Height", ConstantDefs.RESOLUTION_HEIGHTS[resDivider].ToString(), true);
				PermanentGameProperties.instance.SetValue("Windowed", fullScreen.ToString(), true );
				Screen.SetResolution( ConstantDefs.RESOLUTION_WIDTHS[resDivider], ConstantDefs.RESOLUTION_HEIGHTS[resDivider], fullScreen == 0);
				PermanentGameProperties.instance.SaveOptionsToCloud();
		}
}
