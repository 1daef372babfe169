/*
 * Draws one frame of a SubForm, choosing a layout by type_: message boxes with choice buttons, the
 * main menu with its status strips and bottom bar, the plain submenus, a conversation window,
 * event and acquisition animations, settings, manual pages, the newspaper, the clear-point tally,
 * the build menu, facility windows and the shop. Any type not handled here goes to _draw2. While a
 * form opened from the menu is still waiting, the form beneath it in formMan_ is drawn first so it
 * stays visible behind. Each branch also registers its hit areas through GameView.AddTouch, so
 * input regions are rebuilt on every draw. Drawing also changes state: frame_, frame2_,
 * eventAnim_, list5_, horse_ and list2_ are advanced or set here, so each call counts as one
 * animation step.
 */
namespace form
{
	using System;
	using bririlin.unity.form;
	using bririlin.unity.surface;
	using bririlin.unity.ui;
	using data;
	using game;
	using main;
	using surface;
	using Graphics = bririlin.unity.ui.Graphics;
	using Vector = java.util.Vector;
	using AbilityData = data.AbilityData;
	using AppData = main.AppData;
	using Building = game.farm.Building;
	using Character = data.Character;
	using ChipModel = data.ChipModel;
	using EntryData = data.EntryData;
	using FormBase = bririlin.unity.form.FormBase;
	using GameView = surface.GameView;
	using HorseData = data.HorseData;
	using TouchOption = bririlin.unity.surface.TouchOption;
	using Util = main.Util;

	public partial class SubForm : MyFormBase
	{
		// 描画処理
		private void _draw(Graphics g)
		{
			// メニューからの移転画面の時は，メニューを描画する
			try
			{
				// A positive wait_ with waitArg_ 1 marks a form opened from the menu that is still
				// in its transition. Index 0 has nothing beneath it, so the back-draw needs
				// formIndex above 0.
				if (wait_ > 0 && waitArg_ == 1)
				{
					int formIndex = formMan_.GetFormIndex(this);
					if (formIndex > 0)
					{
						FormBase formBack = formMan_.GetForm(formIndex - 1);
						SubForm subFormBack = null;
						// GetId() of 5 is the test used throughout this method before a form is
						// cast to SubForm; any other form is drawn through FormBase only.
						if (formBack.GetId() == 5)
						{
							subFormBack = (SubForm)formBack;
						}
						if (subFormBack != null)
						{
							// Forcing waitArg_ to 1 and clearing untilActiveHide_ on the form
							// beneath lets its own _draw pass both the hidden check and the
							// not-top-form check. If that form is also waiting, it draws the form
							// under it in turn, so the chain runs down the stack.
							subFormBack.waitArg_ = 1;
							subFormBack.untilActiveHide_ = false;
						}
						formBack.Draw(g);
						if (subFormBack != null)
						{
							// Only waitArg_ is put back to 0 after the back draw. untilActiveHide_
							// keeps the false value set above.
							subFormBack.waitArg_ = 0;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			// 遷移中は，描画しない
			if (!untilActiveHide_ && wait_ <= 0)
			{
				// 手前設定の画面は，可視化のチェックを行う
				if (IsMenu() && type_ != 2 && !Active())
				{
					// Menu forms other than the main menu (type 2) draw nothing while Active() is
					// false.
					return;
				}

				// A non-menu form below the top draws only when the top form is a SubForm that is
				// a menu or shares this type_, and every form between the top and this one is a
				// menu SubForm. For example, with the stack [this, menuA, top], top passes its
				// check, menuA must be a menu, and the loop then reaches this form and stops. Any
				// other form in between returns without drawing.
				if (waitArg_ == 0 && !IsMenu()
					&& !apdat_.IsTopForm(this))
				{
					FormBase topForm = formMan_.GetTopForm();
					if (topForm.GetId() != 5)
					{
						return;
					}
					SubForm topSubForm = (SubForm)topForm;
					if (!topSubForm.IsMenu() && topSubForm.type_ != type_)
					{
						return;
					}
					// The loop starts at count minus 2 because the top form was already checked
					// above.
					for (int i = formMan_.GetFormsNum() - 2; i >= 0; i--)
					{
						topForm = formMan_.GetForm(i);
						if (topForm == this)
						{
							break;
						}
						if (topForm.GetId() != 5)
						{
							return;
						}
						if (!((SubForm)topForm).IsMenu())
						{
							return;
						}
					}
				}

				// The current font is measured to size the choice buttons, and on the main menu it
				// is resized and later restored.
				Font font0 = g.GetFont(null);
				// Types 1, 11 and 16 share the message window. Type 11 hides the buttons until
				// saveState_ reaches 2, while the other two always show them.
				if (type_ == 1 || type_ == 11 || type_ == 16)
				{
					apdat_.DrawWindow(g, 210, 110, 0, "メッセージ");
					apdat_.DrawBox(g, 26, 90, 213, 148);
					TextLayout.Draw(g, text_, 26, 105, 187, 32, Graphics.GetColorOfRGB(37, 35, 53),
						6, 34);
					if (type_ != 11 || saveState_ == 2)
					{
						// maxW is the widest label plus 2 px. Every highlight uses it, so all
						// buttons are the same width.
						float maxW = 0f, w0 = 0f;
						for (int i = 0; i < selectButtons_.Length; i++)
						{
							w0 = font0.StringWidthF(selectButtons_[i]);
							if (maxW < w0)
							{
								maxW = w0;
							}
						}
						maxW += 2f;
						int btnDx = 65;
						for (int i = 0; i < selectButtons_.Length; i++)
						{
							// Buttons are btnDx apart and centred on x 120. With two buttons the
							// offset is 65/2 = 32, giving centres 88 and 153. With three buttons
							// the offset is 65, giving 55, 120 and 185.
							int bx = (120 - ((selectButtons_.Length - 1) * btnDx / 2)) + i * btnDx;
							if (i == select_)
							{
								g.SetColor(Graphics.GetColorOfRGB(255, 157, 187));
								// The highlight runs from 9 px left of the label half-width, with
								// width maxW + 18, so it stays centred on bx.
								g.FillRect(bx - (maxW / 2f) - 5 - 4, 153, maxW + 10f + 8f, 16);
							}
							g.SetColor(Graphics.GetColorOfRGB(37, 35, 53));
							g.DrawString(selectButtons_[i], bx, 155, 2);
							// A single button takes a touch with no rectangle. With several
							// buttons each gets its own rectangle, with the value 131072 | i
							// carrying the button index in its low bits.
							if (selectButtons_.Length == 1)
							{
								GameView.AddTouch(2);
							}
							else
							{
								GameView.AddTouch(g, 2, (int)(bx - (maxW / 2f) - 5f), 154, (int)(maxW + 10f), 14, 131072 | i);
							}
						}
					}
				}
				else if (type_ == 2)
				{
					// The status strips and the bottom counter bar are drawn only while the main
					// menu is the top form. The menu itself is drawn in either case.
					if (apdat_.IsTopForm(this))
					{
						// These indices locate the menu rows whose command codes are 13, 24 and
						// 39, so each strip lines up with its row. A value of -1 means the row is
						// absent, and if a code repeats the last row wins.
						int dividendId = -1, bloodId = -1, researchId = -1;
						for (int i = 0; i < menus_.Length; i++)
						{
							if (menus_[i][0] == 13)
							{
								dividendId = i;
							}
							if (menus_[i][0] == 24)
							{
								bloodId = i;
							}
							if (menus_[i][0] == 39)
							{
								researchId = i;
							}
						}

						// The strip x moves 5 px right on screens wider than 240. Its width w0
						// comes from ClampMax of 161 and the space left after x0 less 8 px.
						int x0 = 71;
						if (view_.GetGameWidth() > 240)
						{
							x0 += 5;
						}
						int w0 = AppData.ClampMax(161, view_.GetGameWidth() - x0 - 8);
						// The strips use size-10 text. The old size is saved here and set back
						// before the bottom bar is drawn.
						int fontSizeBak = font0.GetSize();
						font0.SetSize(10, true);
						// The strip for row r sits at 8 + r * (menuHeight_ - 1). For row 2 with
						// menuHeight_ 25, that gives 8 + 48 = 56.
						int dy0 = menuHeight_ - 1;

						// save_.ints[19] of -1 means no race is set; otherwise it indexes
						// entryData_.
						if (dividendId != -1 && apdat_.save_.ints[19] != -1)
						{
							int dy = 8 + dy0 * dividendId;
							EntryData race = apdat_.entryData_[apdat_.save_.ints[19]];
							apdat_.DrawSebScale(g, x0, dy - 4, apdat_.resFarm_.seb[33], 0, w0, -1);
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
							string strRace;
							// Months are stored from 0, as the +1 in the display shows. The wrap
							// in the second test makes month 0 count as next month when the
							// current month, save_.ints[1], is 11.
							if (race.raceMonth_[0] == apdat_.save_.ints[1])
							{
								strRace = LT("今月");
							}
							else if (race.raceMonth_[0] == (apdat_.save_.ints[1] + 1) % 12)
							{
								strRace = LT("来月");
							}
							else
							{
								strRace = LT("<0>月", race.raceMonth_[0] + 1);
							}
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
							TextLayout.Draw(LF("10"), g, apdat_.entryData_
								[apdat_.save_.ints[19]].name_ + " "
								+ strRace,
								x0 + 4, dy, w0 - 8, 12, g.GetColor(), 0, 34);
						}

						if (bloodId != -1 && apdat_.save_.ints[36] != -1)
						{
							int dy = 8 + dy0 * bloodId;
							// The percentage is save_.ints[37] * 100 / save_.ints[38] in integer
							// maths, so 7 of 20 shows 35%.
							data.BloodData blood = apdat_.bloodData_[apdat_.save_.ints[36]];
							apdat_.DrawSebScale(g, x0, dy - 4, apdat_.resFarm_.seb[33], 0, w0, -1);
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
							TextLayout.Draw(LF("10"), g, blood.name_ + " "
								+ (apdat_.save_.ints[37] * 100 / apdat_.save_.ints[38]) + "%", x0 + 4, dy, w0 - 8, 12, g
								.GetColor(), 0, 34);
						}
						// 研究中
						if (researchId != -1)
						{
							// When both a research strip and a skill strip are shown, the first is
							// raised by 20 px per extra strip. The stack then ends on the research
							// row, with the skill strip 20 px below the research strip.
							int dy = 8 + dy0 * researchId;
							int[] researchs = apdat_.GetResearchNowList();
							int researchNum = 0;
							if (researchs.Length != 0)
							{
								researchNum++;
							}
							if (apdat_.save_.ints[42] != -1)
							{
								researchNum++;
							}
							if (researchNum > 1)
							{
								dy -= (researchNum - 1) * 20;
							}
							if (researchs.Length != 0)
							{
								// 残り時間が最も少ない研究を表示する
								int researchId2 = -1;
								// Research starts at int.MaxValue so the first item always wins.
								// The strict < keeps the earliest item when two have the same
								// remaining time.
								int researchRest = int.MaxValue;
								for (int i = 0; i < researchs.Length; i++)
								{
									ItemData researchIt = apdat_.itemData_[researchs[i]];
									if (researchIt.researchingTimeMax_ - researchIt.researchingTime_
										< researchRest)
									{
										researchRest = researchIt.researchingTimeMax_
											- researchIt.researchingTime_;
										researchId2 = researchIt.id_;
									}
								}
								apdat_.DrawSebScale(g, x0, dy - 4, apdat_.resFarm_.seb[33], 0, w0, -1);
								g.SetColor(255, 255, 255);
								ItemData item = apdat_.itemData_[researchId2];
								// One project shows its name and percentage. Several show the
								// project with the least time left, followed by the count of
								// projects.
								if (researchs.Length == 1)
								{
									TextLayout.Draw(LF("10"), g, item.name_
										+ " " + (item.researchingTime_ * 100 / item.researchingTimeMax_) + "%",
										x0 + 4, dy, w0 - 8, 12, g.GetColor(), 0, 34);
								}
								else
								{
									TextLayout.Draw(LF("10"), g, item.name_
										+ " " + (item.researchingTime_ * 100 / item.researchingTimeMax_)
										+ "% " + LT("<0>件", researchs.Length), x0 + 4, dy, w0 - 8, 12, g
										.GetColor(), 0, 34);
								}
								dy += 20;
							}
							// 技能
							if (apdat_.save_.ints[42] != -1)
							{
								AbilityData abilityData = apdat_.abilityData_[apdat_.save_.ints[42]];
								apdat_.DrawSebScale(g, x0, dy - 4, apdat_.resFarm_.seb[33], 0, w0, -1);
								g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
								TextLayout.Draw(LF("10"), g, abilityData.name_
									+ " " + apdat_.save_.ints[43] * 100
									/ apdat_.save_.ints[44] + "%", x0 + 4, dy, w0 - 8, 12
									, g.GetColor(), 0, 34);
								dy += 20;
							}
						}

						font0.SetSize(fontSizeBak, true);

						// The x1 terms cancel, so w is x less both side widths. ratio scales
						// positions laid out for a 240-px bar. For example, with w 320 the ratio
						// is 1.333, and the offset 39 becomes 52.
						int sideSoftWidth = view_.GetSideSoftWidth();
						int x = main.AppData.ClampMin(view_.GetGameWidth(), 240 + sideSoftWidth * 2);
						int x1 = sideSoftWidth;
						int w = x1 + x - sideSoftWidth * 2 - x1;
						float ratio = w / 240.0f;

						int orgOriginX = g.GetOriginX();
						int orgOriginY = g.GetOriginY();
						// The bar is drawn in screen coordinates at the bottom, so the origin is
						// zeroed and then restored afterwards. Drawing goes through the Graphics
						// returned by BeginTempRender until EndTempRender, which is given the same
						// 22-px bar height.
						g.SetOrigin(0, 0);
						int barY = view_.GetGameHeight() - 22;
						g = apdat_.BeginTempRender(g);
						apdat_.DrawSebScale(g, x1, barY, apdat_.resFarm_.seb[12], 0, w, -1);
						// 値を計算する
						int numHorse = 0, numTrain = 0, numBaby = 0;
						// Only horses with state_ 2 are counted. Foals go to numBaby, the rest go
						// to numTrain, and those that also pass CheckMating are added to numHorse.
						for (int i = 0; i < apdat_.horseData_.Size(); i++)
						{
							HorseData horse = (HorseData)apdat_.horseData_.ElementAt(i);
							if (horse.state_ == 2)
							{
								if (horse.foal_)
								{
									numBaby++;
								}
								else
								{
									numTrain++;
									if (horse.CheckMating())
									{
										numHorse++;
									}
								}
							}
						}
						// The trainer figure is twice the number of entries in modelTable_[128].
						int numTrainer = apdat_.stockFarm_.modelTable_[128].Size() * 2;
						int numGuest = apdat_.GetInsideCustomers();

						apdat_.DrawNumImage(g, 104, numTrain, x1 + 39 * ratio, barY + 8, 0, 4);
						apdat_.DrawNumImage(g, 104, numTrainer, x1 + 63 * ratio, barY + 8, 0, 4);
						apdat_.DrawNumImage(g, 104, numBaby, x1 + 129 * ratio, barY + 8, 0, 4);
						apdat_.DrawNumImage(g, 104, numGuest, x1 + 181 * ratio, barY + 8, 0, 4);
						apdat_.DrawNumImage(g, 104, numHorse, x1 + 236 * ratio, barY + 8, 0, 4);
						g = apdat_.EndTempRender(g, 22);
						g.SetOrigin(orgOriginX, orgOriginY);
					}

					// The menu's last argument is true only when mode_ is 0. The touch registered
					// after it covers the whole form rather than a rectangle.
					DrawMenu(g, 0, mode_ == 0);

					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 5)
				{
					// Types 5, 6, 3, 4, 23, 25, 7, 41 and 17 all draw the same way: DrawMenu with
					// style 1 plus the same full-form touch. The sort menu differs only in using
					// style 2.
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 6)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 3)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 4)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 23)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 25)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 7)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 41)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 17)
				{
					DrawMenu(g, 1);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == TYPE_SORT_MENU)
				{
					DrawMenu(g, 2);
					GameView.AddTouch(4, 22, TouchOption.Create(2));
				}
				else if (type_ == 0)
				{
					// 会話ウィンドウ
					Character humanChara = null;
					// humanCharaIndex_ of -1 leaves humanChara null. The name shown is the horse's
					// for talkType_ 1 and the character's otherwise, or empty when neither exists.
					if (humanCharaIndex_ != -1)
					{
						humanChara = apdat_.characters_[humanCharaIndex_];
					}
					apdat_.DrawWindow(g, 204, 132, 0, "会話ウィンドウ");
					apdat_.DrawBox(g, 26, 84, 213, 158);
					apdat_.resCom_.seb[3].Draw(g, 166, 157, apdat_.resCom_.img, -1);
					textLay_.Draw(g, 36, 90);
					// The continue marker appears only once textLay_ reports that the text has
					// been fully shown.
					if (textLay_.IsEnd())
					{
						apdat_.resCom_.seb[4].Draw(g, 201, 151, apdat_.resCom_.img, -1);
					}
					string talkName = "";
					if (talkType_ == 1)
					{
						if (horse_ != null)
						{
							talkName = horse_.name_;
						}
					}
					else if (humanChara != null)
					{
						talkName = humanChara.name_;
					}
					g.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
					g.DrawString(talkName, 104, 166, 2);
					int bodyDir = 2;
					// For talkType_ 0 the speaker is drawn from humanChara. A talk_ of -1 selects
					// DrawHuman with a body frame; any other value selects DrawResident, looping
					// through seb[0]'s frames by loopCounter_. talkType_ 1 and 2 draw horse_ as
					// two layers, and type 2 also passes humanCharaIndex_ to the second layer.
					if (talkType_ == 0)
					{
						if (humanChara.talk_ == -1)
						{
							apdat_.DrawHuman(g, 186, 179, bodyDir, apdat_.GetBodyFrame(bodyDir, loopCounter_), humanChara.id_);
						}
						else
						{
							apdat_.DrawResident(g, 186, 179, 0, loopCounter_ % apdat_.resResident_.seb[0].GetMaxFrame(), humanChara.talk_);
						}
					}
					else if (talkType_ == 1 && horse_ != null)
					{
						apdat_.DrawHorse(g, 190, 179, horse_, 0, apdat_.GetHorseFrame(0, loopCounter_, 5));
						apdat_.DrawHorse(g, 190, 179, horse_, 2, apdat_.GetHorseFrame(2, loopCounter_, 5));
					}
					else if (talkType_ == 2 && horse_ != null)
					{
						apdat_.DrawHorse(g, 190, 179, horse_, 0, apdat_.GetHorseFrame(0, loopCounter_, 5));
						apdat_.DrawHorse(g, 190, 179, horse_, 2, apdat_.GetHorseFrame(2, loopCounter_, 5), humanCharaIndex_);
					}
					GameView.AddTouch(2);
				}
				else if (type_ == 8)
				{
					// イベント
					if (!apdat_.IsTopForm(this))
					{
						return;
					}
					apdat_.DrawWindow(g, 200, 170, 0, "イベント");
					apdat_.DrawBox(g, 26, 53, 212, 199);
					// page_ selects both the event id, which picks the resEvents_ art, and the
					// text in eventTexts_.
					int eventId = eventIds_[page_];
					int ey = 57;
					resEvents_[eventId].seb[0].DrawFrame(g, 29, ey + 2, resEvents_[eventId].img, frame2_, -1);
					resEvents_[eventId].seb[2].Draw(g, 29, ey + 2, resEvents_[eventId].img, -1);
					// frame2_ cycles through seb[0]'s frames and is advanced once per draw, so the
					// picture animates at the draw rate.
					frame2_ = (frame2_ + 1) % resEvents_[eventId].seb[0].GetMaxFrame();
					frame_++;
					// The text clip grows 3 px per draw and is capped at 49. This reveals the text
					// over 17 draws, since 17 * 3 = 51 is capped, which is why the continue marker
					// waits for frame_ 17.
					int clipH = frame_ * 3;
					if (clipH >= 49)
					{
						clipH = 49;
					}
					g.SetClip(28, ey + 90, 182, clipH);
					TextLayout.Draw(g, eventTexts_[page_], 28, ey + 90, 182, 44, Graphics.GetColorOfRGB(37, 35, 53), 4, 34);
					g.SetClip(30, ey + 2 + 1, 178, 79);
					int pitch = 53;
					// Only events 0 and 1 animate their sprites, using per-frame jump offsets.
					// Sprites are placed 53 px apart around x 120, at 67, 120 and 173 for three
					// entries.
					if (eventId == 0 || eventId == 1)
					{
						int[] jumps;
						if (eventId == 0)
						{
							jumps = new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 0 };
						}
						else
						{
							jumps = new int[] { 0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 1, 1, 2, 3 };
						}
						// Each eventAnim_ entry counts draws, and count / 2 indexes the table, so
						// each offset lasts two draws. Past the end the last offset holds, and a
						// negative count stays at jumps[0], which lets an entry start later. For
						// example, a count of 7 gives index 3, which is 7 for event 0.
						for (int i = 0; i < eventAnim_.Length; i++)
						{
							int jump = jumps[0];
							if (eventAnim_[i] >= 0)
							{
								if (jumps.Length > eventAnim_[i] / 2)
								{
									jump = jumps[eventAnim_[i] / 2];
								}
								else
								{
									jump = jumps[jumps.Length - 1];
								}
							}
							resEvents_[eventId].seb[1].DrawFrame(g, 120 - pitch + i * pitch, ey + 66 + jump, resEvents_[eventId].img, i, -1);
							eventAnim_[i]++;
						}
					}
					g.ClearClip();
					if (frame_ >= 17)
					{
						apdat_.resCom_.seb[4].Draw(g, 203, ey + 138, apdat_.resCom_.img, -1);
					}
					GameView.AddTouch(2);
				}
				else if (type_ == 24)
				{
					// 新しい馬・技能の獲得
					if (!apdat_.IsTopForm(this))
					{
						return;
					}
					string title = "";
					// list1_[0] chooses the announcement: 0 is a new horse and 1 is a new skill.
					// list1_[1] indexes horseData_ or abilityData_ to match.
					if (list1_[0] == 0)
					{
						title = "新しい馬";
					}
					else if (list1_[0] == 1)
					{
						title = "新しい技能";
					}
					apdat_.DrawWindow(g, 200, 170, 0, title);
					apdat_.DrawBox(g, 26, 53, 212, 199);
					int eventId = eventIds_[page_];
					int ey = 57;
					resEvents_[eventId].seb[0].DrawFrame(g, 29, ey + 2, resEvents_[eventId].img, 0, -1);
					g.SetClip(30, ey + 2 + 1, 178, 79);
					if (list1_[0] == 0)
					{
						// horse_ is overwritten with the announced horse on every draw.
						horse_ = (HorseData)apdat_.horseData_.ElementAt(list1_[1]);
						// list5_ is used in place as the run state, so these changes carry over
						// between draws. Its four slots hold the x offset, speed, direction (0
						// right, 1 left) and turn counter.
						const int ANIM_X = 0, ANIM_SPEED = 1, ANIM_DIR = 2, ANIM_TURN = 3;
						int part = 4;
						int[] anim = list5_;
						int speedMax = 3;
						// Speed eases by 1 per draw toward 3, or toward 1 while a turn is running.
						// A turn counts from 1 to 6; at 6 it resets to 0 and flips the direction,
						// so each turn lasts five draws after it starts.
						if (anim[ANIM_TURN] != 0)
						{
							speedMax = 1;
						}
						if (anim[ANIM_SPEED] < speedMax)
						{
							anim[ANIM_SPEED]++;
						}
						else if (anim[ANIM_SPEED] > speedMax)
						{
							anim[ANIM_SPEED]--;
						}
						if (anim[ANIM_TURN] > 0)
						{
							anim[ANIM_TURN]++;
							if (anim[ANIM_TURN] > 5)
							{
								anim[ANIM_TURN] = 0;
								anim[ANIM_DIR] = (anim[ANIM_DIR] + 1) % 2;
							}
						}
						int prevX = anim[ANIM_X];
						if (anim[ANIM_DIR] == 0)
						{
							anim[ANIM_X] += anim[ANIM_SPEED];
							// A turn starts when x crosses 60 going right or -60 going left. For
							// example, going from 58 at speed 3 reaches 61, which sets the counter
							// to 1. The next draws slow the speed to 2 and then 1 while the
							// counter runs.
							if (anim[ANIM_TURN] == 0 && prevX < 60 && 60 <= anim[ANIM_X])
							{
								anim[ANIM_TURN] = 1;
							}
						}
						else
						{
							anim[ANIM_X] -= anim[ANIM_SPEED];
							if (anim[ANIM_TURN] == 0 && anim[ANIM_X] <= -60 && -60 < prevX)
							{
								anim[ANIM_TURN] = 1;
							}
						}
						// Direction and turning pick the motion: 1 going right, 3 turning from the
						// right with a 4-px lift, 5 going left, and 7 turning from the left.
						int offsetY = 0;
						int motion = 1;
						if (anim[ANIM_DIR] == 0)
						{
							motion = 1;
							if (anim[ANIM_TURN] >= 1)
							{
								motion = 3;
								offsetY -= 4;
							}
						}
						else if (anim[ANIM_DIR] == 1)
						{
							motion = 5;
							if (anim[ANIM_TURN] >= 1)
							{
								motion = 7;
							}
						}
						apdat_.DrawHorse(g, 120 + anim[ANIM_X], ey + 70 + offsetY, horse_, 0, apdat_.GetHorseFrame(0, loopCounter_, motion));
						apdat_.DrawHorse(g, 120 + anim[ANIM_X], ey + 70 + offsetY, horse_, part, apdat_.GetHorseFrame(part, loopCounter_, motion));
					}
					if (list1_[0] == 1)
					{
						resEvents_[eventId].DrawSeb(g, 120, ey + 42, 3);
						// The skill scene always shows horseData_ element 0, with head layer 9
						// drawn over the body.
						HorseData horse = (HorseData)apdat_.horseData_.ElementAt(0);
						int hx = 115;
						int hy = ey + 70;
						int headFrame = apdat_.GetHorseFrame(9, loopCounter_, 1);
						int headX = hx + 2;
						int headY = hy - 12;
						apdat_.DrawHorse(g, hx, hy, horse, 0, apdat_.GetHorseFrame(0, loopCounter_, 1), 0);
						apdat_.DrawHorse(g, hx, hy, horse, 9, headFrame, 0);
						int iconDx = 2;
						int iconDy = -7;
						// On odd head frames the icon moves up 5 px so it follows the head.
						if (headFrame % 2 == 1)
						{
							iconDy -= 5;
						}
						int iconX = headX + 1 + iconDx;
						int iconY = headY + 2 + iconDy;
						apdat_.DrawAbilityIcon(g, iconX - 17, iconY - 19, apdat_.abilityData_[list1_[1]], false);
						// The clip is cleared before the two side effects at x 60 and 180 so they
						// can draw outside the picture frame.
						g.ClearClip();
						resEvents_[eventId].DrawSeb(g, 60, ey + 50, 4, loopCounter_ % resEvents_[eventId].seb[4].GetMaxFrame());
						resEvents_[eventId].DrawSeb(g, 180, ey + 50, 5, loopCounter_ % resEvents_[eventId].seb[5].GetMaxFrame());
					}
					// Both announcements use the same 3-px-per-draw text reveal and the same
					// frame-17 marker as the event window.
					frame_++;
					int clipH = frame_ * 3;
					if (clipH >= 49)
					{
						clipH = 49;
					}
					// The seb[2] overlay is drawn only over the horse scene, after the horse and
					// still inside the picture clip.
					if (list1_[0] == 0)
					{
						resEvents_[eventId].seb[2].Draw(g, 29, ey + 2, resEvents_[eventId].img, -1);
					}
					g.SetClip(28, ey + 90, 182, clipH);
					string message = null;
					if (list1_[0] == 0)
					{
						message = LT("新しい競走馬<br><co=3c64c8><0></co>を<br>獲得しました!!", ((HorseData)apdat_.horseData_.ElementAt(list1_[1])).name_);
					}
					else if (list1_[0] == 1)
					{
						message = LT("新しい技能<br>『<co=3c64c8><0></co>』が<br>使用可能になりました!!", apdat_.abilityData_[list1_[1]].name_);
					}
					TextLayout.Draw(g, message, 28, ey + 90, 182, 44, Graphics.GetColorOfRGB(37, 35, 53), 4, 34);
					g.ClearClip();
					if (frame_ >= 17)
					{
						apdat_.resCom_.seb[4].Draw(g, 203, ey + 138, apdat_.resCom_.img, -1);
					}
					GameView.AddTouch(2);
				}
				else if (type_ == 9)
				{
					// 設定
					int[] dret = DrawWindow(g, 210, 210, "設定", 4, 4, 39, WNDFLAG_BOX);
					// DrawWindow returns the box edges, which are read through the WNDRET indices.
					// Settings rows start 10 px inside the box and are 24 px apart.
					int x1 = dret[WNDRET_BOX_LEFT] + 10;
					int y1 = dret[WNDRET_BOX_TOP] + 10;
					int lineH = 24;
					int vx0 = x1 + 65;
					int vx1 = dret[WNDRET_BOX_RIGHT] - 15;
					for (int i = 0; i < CONFIG_NAMES.Length; i++)
					{
						int nameW = 36;
						if (i == CONFIG_BGM || i == CONFIG_SE)
						{
							nameW = 53;
						}
						else if (i == CONFIG_ORIENTATION)
						{
							nameW = 47;
						}
						else if (i == CONFIG_FRAMESKIP)
						{
							nameW = 53;
						}
						// In Japanese the name highlight is sized per row (53 for volume and frame
						// skip, 47 for orientation, 36 otherwise). Other languages use a fixed
						// width of 56.
						if (select_ == i)
						{
							g.SetColor(159, 189, 255);
							if (Jp())
							{
								g.FillRect(x1 - 1, y1 - 1, nameW + 2, 14);
							}
							else
							{
								g.FillRect(x1 - 1, y1 - 1, 56, 14);
							}
						}
						int tx = x1 + 30;
						// The row touch starts 120 px left of the origin and ends just past the
						// name, so taps on the left edge select the row.
						GameView.AddTouch(g, 6, -120, y1 - 6, 120 + tx, lineH, 131072 | i);
						g.SetColor(30, 30, 30);
						g.DrawString(CONFIG_NAMES[i], x1, y1);
						// Two-value settings marked in CONFIG_VALUE_REVERSE are stored inverted.
						// The display flips 0 and 1 here, and the touch value below flips back
						// again, so a tap stores the original sense.
						int value = GetTouchValue(CONFIG_VALUES[i], 0);
						if (CONFIG_VALUE_REVERSE[i])
						{
							value = (value + 1) % 2;
						}
						if (i == CONFIG_BGM || i == CONFIG_SE)
						{
							// 音量はスライダーで設定する
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(value, vx0 - 12, y1, 4);
							// Volume rows get three areas: one left of the slider, one right of
							// it, and a drag area across the track from vx0 + 25 that is vx1 - vx0
							// - 48 wide. The drag carries CONFIG_VALUES[i] as its value and the
							// row index in its extended values.
							GameView.AddTouch(g, 21, tx, y1 - 6, vx0 + 20 - tx, lineH, 131072 | i, TouchOption.Create().ExtendValues(65552));
							GameView.AddTouch(g, 20, vx1 - 20, y1 - 6, 240, lineH, 131072 | i, TouchOption.Create().ExtendValues(65554));
							GameView.AddTouch(g, 19, vx0 + 25, y1 - 6, vx1 - vx0 - 48, lineH, CONFIG_VALUES[i],
								TouchOption.Drag(g.GetOriginX() + vx0 + 25, g.GetOriginY(), vx1 - vx0 - 48, 0, 6, 0).Flag(4).ExtendValues(131072 | i));
						}
						else
						{
							for (int j = 0; j < CONFIG_VALUE_NAMES[i].Length; j++)
							{
								// Each option's slot comes from dividing vx0 to vx1 evenly.
								// area[0] and area[1] are the slot's left and right edges, and
								// labels and highlights centre between them.
								int[] area = apdat_.GetEvenlyDivisionArea(vx0, vx1, 2, j, AppData.ClampMin(CONFIG_VALUE_NAMES[i].Length, 2));
								bool selected = false;
								// Orientation has only two states. The first option matches a
								// stored -1, and the second matches any other stored value.
								if (i == CONFIG_ORIENTATION)
								{
									if (j == 0 && value == -1)
									{
										selected = true;
									}
									if (j == 1 && value != -1)
									{
										selected = true;
									}
								}
								else if (value == j)
								{
									selected = true;
								}
								if (selected)
								{
									int selW = 47;
									// The option highlight is 47 px wide, or 24 px when a row has
									// three options so neighbouring highlights don't overlap.
									if (CONFIG_VALUE_NAMES[i].Length == 3)
									{
										selW = 24;
									}
									g.SetColor(159, 189, 255);
									g.FillRect(area[0] + (area[1] - area[0]) / 2 - (selW + 4) / 2 - 1, y1 - 1, selW + 4 + 2, 14);
								}
								// 速度の変更はクリア後のみ
								bool locked = i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[11] == 0;
								g.SetColor(30, 30, 30);
								if (locked)
								{
									g.SetColor(128, 128, 128);
								}
								g.DrawString(CONFIG_VALUE_NAMES[i][j], area[0] + (area[1] - area[0]) / 2, y1, 2);
								if (!locked)
								{
									int touchValue;
									// Choosing the second orientation option stores whatever
									// app_.GetOrientation() returns at that moment, and the first
									// option stores -1.
									if (i == CONFIG_ORIENTATION)
									{
										if (j == 0)
										{
											touchValue = -1;
										}
										else
										{
											touchValue = app_.GetOrientation();
										}
									}
									else
									{
										touchValue = j;
										if (CONFIG_VALUE_REVERSE[i])
										{
											touchValue = (touchValue + 1) % 2;
										}
									}
									// The first option's touch reaches left to the name, the last
									// reaches 240 px to the right, and middle ones cover their
									// slot plus 2 px each side. Together they leave no gaps along
									// the row.
									if (j == 0)
									{
										GameView.AddTouch(g, 6, tx, y1 - 6, area[1] + 2 - tx, lineH, Tv(CONFIG_VALUES[i], touchValue), TouchOption.Create().ExtendValues(131072 | i));
									}
									else if (j == CONFIG_VALUE_NAMES[i].Length - 1)
									{
										GameView.AddTouch(g, 6, area[0] - 2, y1 - 6, 240, lineH, Tv(CONFIG_VALUES[i], touchValue), TouchOption.Create().ExtendValues(131072 | i));
									}
									else
									{
										GameView.AddTouch(g, 6, area[0] - 2, y1 - 6, area[1] - area[0] + 4, lineH, Tv(CONFIG_VALUES[i], touchValue), TouchOption.Create().ExtendValues(131072 | i));
									}
								}
							}
							// 左右矢印
							apdat_.resCom_.DrawSeb(g, vx0 - 7 - loopCounter_ % 20 / 5, y1 + 4, 5, 3);
							apdat_.resCom_.DrawSeb(g, vx1 + loopCounter_ % 20 / 5, y1 + 4, 5, 1);
						}
						y1 += lineH;
					}
					// The footer shows help text only for the quality, frame-skip, speed and
					// volume rows.
					y1 = GetBoxFooterY(dret[WNDRET_BOX_BOTTOM]);
					if (select_ == CONFIG_QUALITY)
					{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("速度優先にすると一部の演出や", dret[WNDRET_BOX_LEFT] + 15, y1, 17);
						g.DrawString("表示が削除されます", dret[WNDRET_BOX_LEFT] + 15, y1 + 18, 17);
					}
					else if (select_ == CONFIG_FRAMESKIP)
					{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("ゲーム動作が遅い場合は", dret[WNDRET_BOX_LEFT] + 15, y1, 17);
						g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
						g.DrawString("有効にして下さい", dret[WNDRET_BOX_LEFT] + 15, y1 + 18);
					}
					else if (select_ == CONFIG_SPEED)
					{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("ゲームの動作速度を変更します", dret[WNDRET_BOX_LEFT] + 15, y1, 17);
						g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
						g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", dret[WNDRET_BOX_LEFT] + 15, y1 + 18);
					}
					else if (select_ == CONFIG_BGM || select_ == CONFIG_SE)
					{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("ゲーム中のボリュームを", dret[WNDRET_BOX_LEFT] + 15, y1, 17);
						g.DrawString("設定します", dret[WNDRET_BOX_LEFT] + 15, y1 + 18, 17);
					}
				}
				else if (type_ == 10)
				{
					// 遊び方
					int widen = 0;
					// Outside Japanese the window, box and arrows are widened by 40 px, half on
					// each side, to fit longer text.
					if (!Jp())
					{
						widen = 40;
					}
					apdat_.DrawWindow(g, 180 + widen, 180, 0, "遊び方 " + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
					// The page arrows are touch areas with the values 16 and 18. The same pair is
					// used by the build menu's category arrows.
					GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5 - widen / 2, 37, apdat_.resCom_.seb[5], 3, 16);
					GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5 + widen / 2, 37, apdat_.resCom_.seb[5], 1, 18);
					apdat_.DrawBox(g, 37 - widen / 2, 51, 203 + widen / 2, 202);
					// The last manual page is a fixed credits screen drawn with horseData_ element
					// 1. Every other page draws textLay_.
					if (page_ == apdat_.manualTexts_.Length - 1)
					{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("このゲームについて", 120, 70, 2);
						HorseData horse = (HorseData)apdat_.horseData_.ElementAt(1);
						apdat_.DrawHorse(g, 120, 145, horse, 0, apdat_.GetHorseFrame(0, loopCounter_, 5), 0);
						apdat_.DrawHorse(g, 120, 145, horse, 3, apdat_.GetHorseFrame(3, loopCounter_, 5), 0);
						g.DrawString(LT("G1牧場ｽﾃｰｸｽ") + (bririlin.common.cfg.Config.TRIAL_VERSION ? " " + LT("Lite") : ""), 120, 162, 2);
						g.DrawString("(C)ハナミ工房", 120, 178, 2);
					}
					else
					{
						textLay_.Draw(g, 47 - widen / 2, 70);
					}
					GameView.AddTouch(2, TouchOption.Create(2));
				}
				else if (type_ == 12)
				{
					int[] dret = DrawWindow(g, 180, 180, "うまなり新聞", 8, 37, 8, WNDFLAG_BOX, page_, pagesNum_);
					int cy = GetBoxHeaderY(dret[WNDRET_BOX_TOP]);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					string str0 = LT("<0>月", apdat_.save_.ints[1] + 1);
					g.DrawString(LF("10,+13,+5"), str0, 158, cy, 4);
					apdat_.resCom_.seb[9].DrawFrame(g, 40, cy + 14, apdat_.resCom_.img, 0, -1);
					apdat_.resCom_.seb[9].DrawFrame(g, 200, cy + 12, apdat_.resCom_.img, 1, -1);
					// Each page moves the text start by page_ * 18 * 6, so page 2 begins 216 in.
					textLay_.Draw(g, 47, dret[WNDRET_BOX_TOP] + 9, page_ * 18 * 6);
					GameView.AddTouch(2, TouchOption.Create(2));
				}
				else if (type_ == 14)
				{
					int[] dret = DrawWindow(g, 228, 156, "クリアポイント", 8, 24, 21, WNDFLAG_BOX);
					int x2 = dret[WNDRET_BOX_LEFT] + 10;
					int x3 = dret[WNDRET_BOX_RIGHT] - 10;
					int cy = GetBoxHeaderY(dret[WNDRET_BOX_TOP]);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					// The page letter is 'A' plus page_, giving A, B and so on.
					g.DrawString(LT("ｸﾘｱﾎﾟｲﾝﾄの計算") + " " + ((char)('A' + page_)), 120, cy, 2);

					cy = dret[WNDRET_BOX_TOP] + 10;
					int dy = 16;
					int numLine = 0;
					int k1 = 0;
					// Page p lists items from POINT_PAGE[p-1], or from 0 on the first page, up to
					// POINT_PAGE[p] - 1. Only items up to select_ are shown, so raising select_
					// reveals one line at a time. For example, with POINT_PAGE {5, 9}, page 1
					// covers items 5 to 8.
					if (page_ > 0)
					{
						k1 = POINT_PAGE[page_ - 1];
					}
					for (int i = k1; i <= select_ && i < POINT_PAGE[page_]; i++)
					{
						// 最後の項目の時は合計の項目として表示を変える
						if (i == POINT_PAGE[page_] - 1)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(edItems_[i], 120, GetBoxFooterY(dret[WNDRET_BOX_BOTTOM]), 2);
							break;
						}
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(edItems_[i], x2, cy + numLine * dy);
						// When POINT_LINES is 2, the points go on the line below the label instead
						// of beside it.
						if (POINT_LINES[i] == 2)
						{
							numLine++;
						}
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
						g.DrawString(LT("= + <0>P", AppData.CommaSeparate(edEffectPoints_[i])), x3, cy + numLine * dy, 4);
						numLine++;
					}

					cy = GetBoxFooterY(dret[WNDRET_BOX_BOTTOM]);
					// The next command appears only once select_ has gone past every item on the
					// page.
					if (select_ == POINT_PAGE[page_])
					{
						DrawCommand(g, "次へ", dret[WNDRET_BOX_RIGHT] - 1, cy, 4, true, 1, false);
					}

					GameView.AddTouch(2);
				}
				else if (type_ != 13 && type_ != 15)
				{
					if (type_ == 27)
					{
						// 建築メニュー
						int width = 164, height = 187;
						int steps = 3;
						int mx = 120 - width / 2 - 128;
						int my = 4;

						// frame_ counts up to steps and then holds, so the build frame opens over
						// three draws. The scale 1000 * frame_ / steps runs 333, 666 and then
						// 1000.
						frame_++;
						if (frame_ > steps)
						{
							frame_ = steps;
						}

						int fx = mx + 128;
						int fy = my + 24;
						int openStep = frame_;
						g.SetColor(0, 0, 0);
						g.DrawRect(fx - 1, fy - 1, (width + 4) * openStep / steps, (height - 1 + 2) * openStep / steps);
						g.SetColor(203, 135, 49);
						g.DrawRect(fx, fy, (width + 2) * openStep / steps, (height - 1) * openStep / steps);
						g.SetColor(209, 164, 10);
						g.DrawRect(fx, fy, (width + 2) * openStep / steps - 1, (height - 1) * openStep / steps - 1);

						// カテゴリのタブ
						int tabW = 54;
						string[] tabNames = new string[] { "環境", "調教", "お店" };
						int[] tabCategories = new int[] { 0, 1, 2 };
						for (int i = 0; i < tabNames.Length; i++)
						{
							int scale = 1000 * frame_ / steps;
							int tx = mx + 133 + tabW * i;
							// The first DrawSeb call is given a null Graphics and only its
							// returned rect is used, to fill the tab background before the real
							// draw. The last tab's rect is widened by 5 px.
							int[] rect = apdat_.DrawSeb(null, tx, my + 20 + 6, apdat_.resCom_.seb[70], apdat_.resCom_.img, i != buildCategory_ ? 0 : 1, scale, scale);
							if (i == 2)
							{
								rect[2] += 5;
							}
							g.SetColor(231, 206, 87);
							g.FillRect(rect[0] - 1, rect[1] - 1, rect[2] + 2, rect[3] + 2);
							apdat_.DrawSeb(g, tx, my + 20 + 6, apdat_.resCom_.seb[70], apdat_.resCom_.img, i != buildCategory_ ? 0 : 1, scale, scale);
							if (i == buildCategory_)
							{
								g.SetColor(0, 0, 0);
							}
							else
							{
								g.SetColor(233, 233, 233);
							}
							g.DrawString(tabNames[i], tx + tabW / 2, my + 31 - 2, 2);

							// 新着の施設があるカテゴリに印をつける
							bool hasNew = false;
							// A tab is marked when any chip model in its category has new_ set.
							// The search stops at the first match.
							for (int j = 0; j < apdat_.chipModels_.Length; j++)
							{
								if (apdat_.chipModels_[j] != null && apdat_.chipModels_[j].new_ && apdat_.chipModels_[j].category_ == tabCategories[i])
								{
									hasNew = true;
									break;
								}
							}
							if (hasNew)
							{
								// The new mark is raised 5 px outside Japanese and a further 7 px
								// when isKC() is true.
								int newY = my + 29 + (!Jp() ? -5 : 0);
								if (apdat_.isKC())
								{
									newY -= 7;
								}
								apdat_.resCom_.DrawSeb(g, tx + 3, newY, 16);
							}
						}

						// 施設の一覧
						int cellW = 75;
						int cellH = 53;
						// Six cells sit in two columns and three rows. index is scrollValue_ * 2 +
						// i, so one scroll step moves by a whole row; at scrollValue_ 1 the cells
						// show entries 2 to 7.
						for (int i = 0; i < 6; i++)
						{
							int col = i % 2;
							int row = i / 2;
							int scale = 1000 * frame_ / steps;
							int frameBase = row != 2 ? 2 : 4;
							int index = scrollValue_ * 2 + i;
							int cellFrame = frameBase + (select_ != index ? 0 : 1);
							int cx = mx + 135 + cellW * col - 2;
							int cy = my + 49 + cellH * row - 3;
							int[] rect = apdat_.DrawSeb(null, cx, cy, apdat_.resCom_.seb[70], apdat_.resCom_.img, cellFrame, scale, scale);
							// The measured cell rect is widened by 1 px for the left column and 7
							// px for the right, and the bottom row gains 1 px in height, before
							// its background fill.
							if (col == 0)
							{
								rect[0]--;
								rect[2]++;
							}
							if (col == 1)
							{
								rect[2] += 7;
							}
							if (row == 2)
							{
								rect[3]++;
							}
							g.SetColor(231, 206, 87);
							g.FillRect(rect[0] - 1, rect[1] - 1, rect[2] + 2, rect[3] + 2);
							apdat_.DrawSeb(g, cx, cy, apdat_.resCom_.seb[70], apdat_.resCom_.img, cellFrame, scale, scale);
							// The cell touch grows with the opening animation. Its width uses
							// frame_ / 3 and its height uses frame_ / steps, which match while
							// steps is 3.
							GameView.AddTouch(g, 11, mx + 133 + cellW * col, my + 46 + cellH * row,
								(cellW + 1) * frame_ / 3, (cellH + 2) * frame_ / steps, 131072 | index,
								TouchOption.Create(16).Margin(col != 0 ? 0 : 10, 0, 0, 0));
							if (index < buildList_[buildCategory_].Length)
							{
								g.SetClip(mx + 135 + cellW * col, my + 49 + cellH * row - 1,
									(cellW - 5) * frame_ / steps, (cellH - 4) * frame_ / steps);
								int px = mx + 135 + cellW * col + (cellW - 60) / 2 - 2;
								int py = my + 49 + cellH * row + 44 - 2 - 25;
								int[] entry = buildList_[buildCategory_][index];
								// An entry's first slot of -1 is the remove tool and -2 is
								// relocation. Otherwise entry[1] indexes chipModels_, and entry[0]
								// is shown as a count when the model has flag 512.
								if (entry[0] == -1)
								{
									apdat_.resFarm_.seb[39].Draw(g, px, py, apdat_.resFarm_.img, -1);
								}
								else if (entry[0] == -2)
								{
									apdat_.resFarm_.seb[41].Draw(g, px - 6, py + 10, apdat_.resFarm_.img, -1);
								}
								else
								{
									ChipModel model = apdat_.chipModels_[entry[1]];
									int widthNum = model.GetWidthNum(model.frame_) - 1;
									int heightNum = model.GetHeightNum(model.frame_) - 1;
									// The model is offset by its tile counts less one. For a 2 by
									// 2 model both are 1, so x moves 0 and y moves by -(-2 * 15 /
									// 4), which is 7 px down.
									int modelX = px - (-widthNum + heightNum) * 30 / 2;
									int modelY = py - (-widthNum - heightNum) * 15 / 4;
									apdat_.DrawChipModel(g, model, modelX, modelY + model.viewOffset_, false, model.frame_, true, null, null, loopCounter_);
									if (apdat_.chipModels_[model.id_].new_)
									{
										apdat_.resCom_.DrawSeb(g, mx + 135 + cellW * col + 2, my + 49 + cellH * row + 3, 16);
									}
									if (model.Check(512))
									{
										px = mx + 135 + cellW * col + (cellW - 5);
										py = my + (49 + cellH * row);
										apdat_.DrawNumImage(g, 20, ":" + entry[0], px - 2, py + 3, 2, 4);
									}
								}
								g.ClearClip();
							}
						}

						for (int i = 0; i < 3; i++)
						{
							int tx = mx + 133 + tabW * i;
							// Each category tab gets a touch whose value is 327680 | i. The Margin
							// extends it downward.
							GameView.AddTouch(g, 3, tx, my + 20 + 6, 53, 20, 327680 | i, TouchOption.Create().Margin(0, 0, 30, 0));
						}
						// The scroll bar is told the row count (entries + 1) / 2, three visible
						// rows, and 131072. For example, 7 entries make 4 rows.
						GameView.AddTouch(g, 14, mx + 128 + width - 6 + 1, my + 46 + 1, 3, 163, 262144,
							TouchOption.Create(new int[] { (buildList_[buildCategory_].Length + 1) / 2, 3, 131072 }));
						// 左右矢印
						GameView.AddTouch(g, 18, mx + 128 + 10 - loopCounter_ % 20 / 5 - 5, my + 31 + 4, apdat_.resCom_.seb[5],
							3, 16,
							TouchOption.Create().Margin(48, 5, 20, 5));
						GameView.AddTouch(g, 18, mx + 128 + width - 10 + loopCounter_ % 20 / 5, my + 31 + 4, apdat_.resCom_.seb[5],
							1, 18,
							TouchOption.Create().Margin(5, 48, 20, 5));

						// The bottom info bar uses the same screen-space origin reset and
						// temporary render as the main menu bar. Its width is the game width less
						// both side widths.
						int x2 = view_.GetSideSoftWidth();
						int x3 = x2 + view_.GetGameWidth() - view_.GetSideSoftWidth() * 2;
						int w2 = x3 - x2;
						float ratio2 = w2 / 240.0f;
						int orgOriginX2 = g.GetOriginX();
						int orgOriginY2 = g.GetOriginY();
						g.SetOrigin(0, 0);

						g = apdat_.BeginTempRender(g);
						int y2 = view_.GetGameHeight() - 22;
						apdat_.DrawSebScale(g, x2, y2, apdat_.resFarm_.seb[42], 0, w2, -1);
						if (select_ < buildList_[buildCategory_].Length)
						{
							int[] sel = buildList_[buildCategory_][select_];
							string txt = "";
							// money stays -1 for removal, so no price is shown. Relocation costs a
							// flat 5000, and other entries use the model's price_. The price turns
							// red when CheckMoney fails.
							int money = -1;
							if (sel[0] == -1) { txt = "撤去"; }
							else if (sel[0] == -2) { txt = "配置替え"; money = 5000; }
							else
							{
								ChipModel model = apdat_.chipModels_[sel[1]];
								txt = model.name_;
								money = model.price_;
							}
							// 建築物名
							g.SetColor(255, 255, 255);
							g.DrawString(txt, x2 + 8 * ratio2, y2 + 6);
							if (money != -1)
							{
								g.SetColor(255, 255, 255);
								if (!apdat_.CheckMoney(money))
								{
									g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
								}
								g.DrawString(MyFormBase.YEN(money), x3 - 8 * ratio2, y2 + 6, 4);
							}
						}
						g = apdat_.EndTempRender(g, 22);
						g.SetOrigin(orgOriginX2, orgOriginY2);

						// 選択中の項目を枠で囲む
						int subSelectX = ((select_ - scrollValue_ * 2) % 2);
						int subSelectY = ((select_ - scrollValue_ * 2) / 2);
						apdat_.resCom_.seb[0].Draw(g, mx + 135 + cellW * subSelectX, 50 + cellH * subSelectY - 2, apdat_.resCom_.img, -1);
					}
					else if (type_ == 28 || type_ == TYPE_FACILITY_SELECT)
					{
						int width = 218, height = 186;
						string titleStr = "施設情報";
						if (type_ == TYPE_FACILITY_SELECT)
						{
							width = 218;
							height = 186;
							titleStr = "利用する施設を選択";
						}
						// The facility comes from building_ if set, otherwise from the map chip's
						// building. With no facility the values come from the model alone.
						Building building = building_;
						if (building == null && mapchip_ != null)
						{
							building = mapchip_.GetBuilding();
						}

						// Type 28 pages through tabs_, or through mapchips_ when it is set. The
						// select window pages through list1_, one chip model per page.
						int pagesNum = 0;
						if (type_ == 28)
						{
							pagesNum = tabs_.Length;
							if (mapchips_ != null)
							{
								pagesNum = mapchips_.Length;
							}
						}
						else if (type_ == TYPE_FACILITY_SELECT)
						{
							pagesNum = list1_.Length;
						}
						int[] dretBox = DrawWindow(g, width, height, titleStr, 8, 24, 21, WNDFLAG_BOX
							, page_, pagesNum);
						int x1 = dretBox[WNDRET_BOX_LEFT] + 10;
						int y1 = GetBoxHeaderY(dretBox[WNDRET_BOX_TOP]);
						int dx2 = dretBox[WNDRET_BOX_LEFT] + 10;
						int dy = y1 + 10;
						// tabType stays tabs_[0] for the select window and when mapchips_ is set.
						// Only the remaining type 28 case pages through tabs_ by page_.
						int tabType = tabs_[0];
						ChipModel model1 = chipModel_;
						if (type_ == 28 && mapchips_ != null)
						{
							tabType = tabs_[0];
						}
						else if (type_ == TYPE_FACILITY_SELECT)
						{
							model1 = apdat_.chipModels_[list1_[page_]];
						}
						else
						{
							tabType = tabs_[page_];
						}
						string txt = model1.name_;

						// When the model has upkeep, the name is centred in the left part and the
						// upkeep is shown on the right. Otherwise the name is centred on x 120.
						if (model1.upkeep_ != 0)
						{
							g.SetColor(30, 30, 30);
							g.DrawString(txt,
								dretBox[WNDRET_BOX_LEFT] + (140 - dretBox[WNDRET_BOX_LEFT]) / 2, y1, 2);

							g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
							g.DrawString(LF("10,,+1"), "維持費", 130, y1);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("10,,+1"), model1.upkeep_ != 0 ? MyFormBase.YEN(model1.upkeep_) : "--", dretBox[WNDRET_BOX_RIGHT], y1, 4);
						}
						else
						{
							g.SetColor(30, 30, 30);
							g.DrawString(txt, 120, y1, 2);
						}

						// 対象エフェクト毎で数値取得
						int[] effInit = new int[3];
						int[] effBonus = new int[3];
						int[] effUse = new int[3];
						// Three spec indices are filled. With a facility, bonus and total come
						// from it, but index 0 uses the facility's attractive_ directly. For
						// example, an initial value of 20 with attractive_ 35 gives a bonus of 15
						// and a total of 35.
						for (int effIndex = 0; effIndex < 3; effIndex++)
						{
							effInit[effIndex] = model1.GetInitialSpec(effIndex);
							if (building == null)
							{
								effBonus[effIndex] = model1.GetBonusSpec(effIndex);
								effUse[effIndex] = model1.GetSpec(effIndex);
							}
							else
							{
								effBonus[effIndex] = building.GetBonusSpec(effIndex);
								effUse[effIndex] = building.GetSpec(effIndex);

								// 魅力は施設の現在値から求める
								if (effIndex == 0)
								{
									effBonus[effIndex] = building.attractive_ - effInit[effIndex];
									effUse[effIndex] = building.attractive_;
								}
							}
						}

						if (tabType == 0)
						{
							// Model flag 524288 marks the advanced layout: the picture moves 10 px
							// lower and the effect row appears at the bottom.
							bool advanced = model1.Check(524288);
							bool useEffect = (model1.CheckUse()
								&& model1.CheckEnableSpec());

							int ex2 = x1 + 70;
							y1 = dretBox[WNDRET_BOX_TOP] + 10;
							// When specTable_[1] is -1 there is only one spec column, so the table
							// starts 52 px further right.
							if (model1.specTable_[1] == -1)
							{
								ex2 += 52;
							}
							int attractive = effUse[0];

							if (useEffect)
							{
								y1 += 8;
								dx2 = ex2 + 34;
								int drw = dretBox[WNDRET_BOX_RIGHT] - 10 - (ex2 - 2) + 5;
								int tableH = 49;
								g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
								g.DrawRect(ex2 - 5, y1 + 12 + 1, drw - 1 + 2, 16);
								g.DrawRect(ex2 - 5, y1 + 12 + 1 + 16, drw - 1 + 2, 16);
								g.DrawRect(ex2 + 32, y1 - 3, 31, tableH - 1);
								g.DrawRect(ex2 + 32 + 31, y1 - 3, drw - 62, tableH - 1);

								// specTable_ picks which spec indices fill the two table columns.
								// A -1 leaves that column blank. The second column is formatted as
								// money.
								int tbl0 = model1.specTable_[0];
								int tbl1 = model1.specTable_[1];
								// 基礎，ボーナス，トータルを表示する
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								if (tbl0 != -1)
									g.DrawString(LF("10,,+1"),
										ChipModel.SPECNAMES[tbl0],
										dx2 + 14, y1, 2);
								if (tbl1 != -1)
									g.DrawString(LF("10,,+1"),
										ChipModel.SPECNAMES[tbl1],
										dx2 + 28 + (dretBox[WNDRET_BOX_RIGHT] - 10 - (dx2 + 28)) / 2 + 2, y1, 2);

								y1 += 16;
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString(LF("10,,+1"),
									"基本", ex2, y1,
									17);
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								if (tbl0 != -1)
									g.DrawString(LF("10,,+1"),
										Convert.ToString(effInit[tbl0]), dx2 + 28 - 2, y1, 4);
								if (tbl1 != -1)
									g.DrawString(LF("10,,+1"),
										MyFormBase.YEN("\\", effInit[tbl1]), dretBox[WNDRET_BOX_RIGHT] - 10, y1, 4);
								y1 += 16;

								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString(LF("10,,+1"),
									"ﾎﾞｰﾅｽ", ex2, y1,
									17);
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								if (tbl0 != -1)
									g.DrawString(LF("10,,+1"),
										Convert.ToString(effBonus[tbl0]), dx2 + 28 - 2, y1, 4);
								if (tbl1 != -1)
									g.DrawString(LF("10,,+1"),
										MyFormBase.YEN("\\", effBonus[tbl1]), dretBox[WNDRET_BOX_RIGHT] - 10, y1, 4);
								y1 += 20;

								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString(LF("10,,+1"),
									"合計", ex2, y1,
									17);
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								if (tbl0 != -1)
									g.DrawString(LF("10,,+1"),
										Convert.ToString(effUse[tbl0]), dx2 + 28 - 2, y1, 4);
								if (tbl1 != -1)
									g.DrawString(LF("10,,+1"),
										MyFormBase.YEN("\\", effUse[tbl1]), dretBox[WNDRET_BOX_RIGHT] - 10, y1, 4);

								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString(LF("10,,+1"),
									ChipModel.SPECNAMES[0],
									dretBox[WNDRET_BOX_LEFT] + 10, y1, 17);
								// Attractiveness goes beside the total row and shows dashes when
								// its initial value is 0.
								if (effInit[0] == 0)
								{
									g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
									g.DrawString(LF("10,,+1"),
										"--", ex2 - 13, y1, 4);
								}
								else
								{
									apdat_.DrawNumImage(g, 88, attractive, ex2 - 13, y1, 0, 4);
								}
								y1 += 16;
							}

							// 施設の絵
							int clipX = dretBox[WNDRET_BOX_LEFT] + 2;
							int clipY = dretBox[WNDRET_BOX_TOP] + 2;
							int clipW = ex2 - 5 - 2 - clipX;
							int clipH = 60;
							if (!useEffect)
							{
								clipX = dretBox[WNDRET_BOX_LEFT];
								clipW = dretBox[WNDRET_BOX_WIDTH];
								clipH = 60;
								if (!model1.specEnables_[0])
								{
									clipH += 16;
								}
							}
							g.SetClip(clipX, clipY, clipW, clipH);
							int widthNum = model1.GetWidthNum(buildFrame_) - 1;
							int heightNum = model1.GetHeightNum(buildFrame_) - 1;
							// The model is centred in the clip, offset horizontally by (width
							// tiles - height tiles) * 15, and sits 29 px above the clip bottom
							// plus its viewOffset_.
							int modelX = clipX + clipW / 2 - 30 + (widthNum - heightNum) * 30 / 2;
							int modelY = clipY + clipH - 29 + model1.viewOffset_;
							if (advanced)
							{
								modelY += 10;
							}
							apdat_.DrawChipModel(g, model1, modelX, modelY, true, buildFrame_, true, null, humans_, mapchip_, loopCounter_);
							g.ClearClip();

							dy = dretBox[WNDRET_BOX_BOTTOM] - 38 - 3;
							// Without the table, an enabled attractiveness is shown on a line
							// above the explanation instead.
							if (model1.specEnables_[0] && !useEffect)
							{
								dy = dretBox[WNDRET_BOX_BOTTOM] - 53;
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString(LF("10,,+1"), ChipModel.SPECNAMES[0], 115, dy, 4);
								apdat_.DrawNumImage(g, 88, ":", effUse[0], "", 125, dy, 0);
							}

							// 説明文
							int explainY = dretBox[WNDRET_BOX_BOTTOM] - 5 - 28 - 2;
							int explainH = 28;
							// Models with flag 1048576 or 524288 get a single-line explanation so
							// the extra line below has room.
							if (model1.Check(1048576) || model1.Check(524288))
							{
								explainH = 12;
								explainY -= 3;
							}
							TextLayout.Draw(g, model1.explain_, dretBox[WNDRET_BOX_LEFT] + 8, explainY,
								dretBox[WNDRET_BOX_RIGHT] - dretBox[WNDRET_BOX_LEFT] - 16, explainH,
								Graphics.GetColorOfRGB(30, 30, 30), 4, 34);
							// When link_ is false, a red notice replaces the extra line.
							// Otherwise, flag 1048576 adds one of two lines chosen by getType_.
							if (link_)
							{
								if (model1.Check(1048576))
								{
									g.SetColor(60, 100, 200);
									if (model1.getType_ == 0)
									{
										g.DrawString(LF("10,,+1"), "見学者の評価もあがりやすい", 120, explainY + 20, 2);
									}
									else
									{
										apdat_.resCom_.DrawSeb(g, dretBox[WNDRET_BOX_LEFT] + 10, explainY + 20 - 3, 56, 0);
										g.DrawString(LF("10,,+1"), LT("<0>も入手可能", "馬メダル"), 130, explainY + 20, 2);
									}
								}
							}
							else
							{
								TextLayout.Draw(g, "入口から辿りつけません", dretBox[WNDRET_BOX_LEFT] + 8, explainY + 20,
									dretBox[WNDRET_BOX_RIGHT] - dretBox[WNDRET_BOX_LEFT] - 16, 12,
									Graphics.GetColorOfRGB(255, 0, 0), 4, 34);
							}

							if (advanced)
							{
								y1 = dretBox[WNDRET_BOX_BOTTOM] - 18;
								g.SetColor(60, 100, 200);
								g.DrawString(LF("10,,+1"), "影響", dretBox[WNDRET_BOX_LEFT] + 10, y1);
								// Two effect slots are always drawn. Each filled slot takes its
								// status index and amount from useEffectList_, and slots beyond
								// the list's length stay empty.
								int dsel = 2;
								for (int j = 0; j < dsel; j++)
								{
									int[] area = apdat_.GetEvenlyDivisionArea(dretBox[WNDRET_BOX_LEFT] + 40, dretBox[WNDRET_BOX_RIGHT] - 6, 0, j, dsel);
									int ix = -1;
									int num0 = 0;
									if (j < model1.useEffectList_.Length)
									{
										ix = model1.useEffectList_[j][0];
										num0 = model1.useEffectList_[j][1];
									}
									g.SetColor(206, 187, 153);
									g.DrawRectPoint(area[0] - 1, y1 - 3, area[1], y1 + 12 + 2 - 1);
									if (ix != -1)
									{
										int icon = HorseData.GetStatusIcon(ix);
										apdat_.resCom_.DrawSeb(g, area[0], y1 - 2, 55, icon);
										g.SetColor(60, 100, 200);
										g.DrawString(LF("10,,+1"),
											HorseData.STATUSNAME_OMIT[ix], area[0] + 20, y1);
										dx2 = area[0] + 20 + 24;
										int d1 = area[1] - dx2;
										int absNum = Math.Abs(num0);
										int padx = 10;
										// The markers number |amount|, 10 px apart and centred in
										// the slot. For an amount of -3, three markers start 10 px
										// left of centre. The frame moves from 11 to 12 when
										// STATUSPARAMS[ix][0] is 1.
										dx2 = dx2 + (d1 / 2) - ((absNum - 1) * padx / 2);
										for (int k = 0; k < absNum; k++)
										{
											int sebIndex = 24;
											int frame = 11;
											if (HorseData.STATUSPARAMS[ix][0] == 1)
											{
												frame++;
											}
											apdat_.resCom_.DrawSebAnchor(g, dx2, y1, sebIndex, frame, 2);
											dx2 += padx;
										}
									}
								}
							}

							y1 = GetBoxFooterY(dretBox[WNDRET_BOX_BOTTOM]);
							if (type_ == TYPE_FACILITY_SELECT)
							{
								g.SetColor(0, 0, 0);
								int[] sel2;
								// In the select window the command reads as release when this
								// page's model is the current chipModel_, and as set otherwise.
								if (model1 == chipModel_)
								{
									sel2 = DrawCommand(g, "解除する", 120, y1, 2, true, 10, true);
								}
								else
								{
									sel2 = DrawCommand(g, "設定する", 120, y1, 2, true, 10, true);
								}
								GameView.AddTouch(g, 2, sel2[0], sel2[1], sel2[2], sel2[3]);
							}
							else if (chipModel_.Check(65536))
							{
								bool canSpecialSell = false;
								for (int i = 0; i < apdat_.itemData_.Length; i++)
								{
									ItemData io = apdat_.itemData_[i];
									if (io.Check(128) && io.stock_ > 0)
									{
										canSpecialSell = true;
									}
								}
								if (canSpecialSell)
								{
									g.SetColor(0, 0, 0);
								}
								else
								{
									g.SetColor(128, 128, 128);
								}
								int[] sel2 = DrawCommand(g, "ﾀｯﾁでｱｲﾃﾑを使う", 120, y1, 2, true, 1, true);
								GameView.AddTouch(g, 2, sel2[0], sel2[1], sel2[2], sel2[3]);
							}
						}
						else if (tabType == 1)
						{
							int listX = 100;
							int ax1 = dretBox[WNDRET_BOX_LEFT] + 5;
							int ay1 = dretBox[WNDRET_BOX_TOP] + 2;
							int aw = listX - ax1, ah = 86;
							g.SetClip(ax1, ay1, aw, ah + 10);
							int widthNum = model1.GetWidthNum(buildFrame_) - 1;
							int heightNum = model1.GetHeightNum(buildFrame_) - 1;
							int mx = ax1 + aw / 2 - 30
								+ ((widthNum - heightNum) * 30 / 2) - 2;
							int my2 = ay1 + ah - 29 + model1.viewOffset_;
							// The returned vector holds int[] entries. Each becomes a 30 by 50
							// touch with value set[0], placed relative to the point set[1],
							// set[2].
							Vector viewList = apdat_.DrawChipModel(g, model1, mx, my2, true, buildFrame_, true, null, humans_, mapchip_, loopCounter_);
							if (viewList != null)
							{
								for (int i = 0; i < viewList.Size(); i++)
								{
									int[] set = (int[])viewList.ElementAt(i);
									GameView.AddTouch(g, 27,
										set[1] - 25, set[2] - 40,
										30, 50, set[0]);
								}
							}
							g.ClearClip();

							// 選択中の厩舎に印をつける
							int nodeIndex = list2_[select_] / 2;
							int nodeSide;
							if (list2_[select_] % 2 == 0)
							{
								nodeSide = 0;
							}
							else
							{
								nodeSide = 1;
							}
							int[] node = model1.GetNode(nodeIndex, nodeSide);
							dx2 = mx + node[0] - 10;
							dy = my2 + node[1] - 10;
							if (nodeSide == 1)
							{
								dx2++;
								dy++;
							}
							// The marker bobs 1 px, switching every 8 counts of loopCounter_.
							apdat_.resCom_.DrawSeb(g, dx2, dy + loopCounter_ / 8 % 2, 58);

							dx2 = listX + 10;
							dy = dretBox[WNDRET_BOX_TOP] + 10;
							g.SetColor(60, 100, 200);
							g.DrawString(LF("10,,+1"), "管理中の馬", dx2, dy);
							g.SetColor(153, 153, 153);
							g.DrawLine(dx2 - 5, dy + 13, dx2 + 96, dy + 13, 1f);

							dy += 18;
							// One row is drawn per humans_ entry, with its horse's name or dashes.
							// The row gets a touch only if its slot code i * 2 appears in list2_,
							// and the touch value is the position found there.
							for (int i = 0; i < humans_.Length; i++)
							{
								int ex0 = dx2 + 12 + 4;
								int ew = dretBox[WNDRET_BOX_RIGHT] - 10 - ex0;
								g.SetColor(60, 100, 200);
								g.DrawString(LF("10,,+1"), i + 1 + ".", dx2, dy);
								Human human = humans_[i];
								bool sel = list2_[select_] == i * 2;
								g.SetColor(30, 30, 30);
								int[] dSel3 = DrawSelect(LF("10,,+1"),
									g, human != null ? human.horse_.name_ : "------------", ex0, dy, ew, 2, sel, sel);
								TouchOption touchOpt = TouchOption.Create(256);
								if (human != null && human.horse_.GetFoal() == null)
								{
									touchOpt.Margin(16, 16, 8, 17);
								}
								int lid = Util.Search(list2_, i * 2);
								if (lid != -1)
								{
									GameView.AddTouch(g, 3, dSel3[0], dSel3[1], dSel3[2], dSel3[3], 131072 | lid, touchOpt);
								}
								dy += 17;
								HorseData foal = null;
								if (human != null)
								{
									foal = human.horse_.GetFoal();
								}
								if (foal == null)
								{
									// Without a foal, the row shows statuses 2 and 3 for the
									// horse, or dashes when the horse itself is a foal.
									int[] idxs = new int[] { 2, 3 };
									for (int j = 0; j < idxs.Length; j++)
									{
										int[] area = apdat_.GetEvenlyDivisionArea(dx2, dretBox[WNDRET_BOX_RIGHT] - 10, 12, j, idxs.Length);
										int ix = idxs[j];
										int icon = HorseData.GetStatusIcon(ix);
										if (icon != -1)
										{
											apdat_.resCom_.DrawSeb(g, area[0], dy - 1, 55, icon);
										}
										if (human != null)
										{
											if (human.horse_.foal_)
											{
												g.SetColor(30, 30, 30);
												g.DrawString(LF("10,,+1"), "--", area[1], dy + 1, 4);
											}
											else
											{
												apdat_.DrawNumImage(g, 60, human.horse_.GetStatus(ix), area[1], dy + 1, 0, 4);
											}
										}
									}
								}
								else
								{
									// With a foal, a second row lists it. Its slot comes from
									// finding foal.id_ in list1_, and its selection index from
									// finding that slot in list2_.
									sel = (foal != null) && (foal.id_ == list1_[list2_[select_]]);
									g.SetColor(30, 30, 30);
									int[] dSel = DrawSelect(LF("10,,+1"), g, foal.name_, ex0, dy, ew, 2, sel, sel);
									lid = Util.Search(list1_, foal.id_);
									if (lid != -1)
									{
										lid = Util.Search(list2_, lid);
									}
									if (lid != -1)
									{
										GameView.AddTouch(g, 3, dSel[0], dSel[1], dSel[2], dSel[3], 131072 | lid, TouchOption.Create(256));
									}
								}
								dy += 21;
							}

							int y12 = dretBox[WNDRET_BOX_BOTTOM] - 5 - 12 - 2;
							int lineHeight2 = 12;
							if (model1.explain_ != null)
							{
								TextLayout.Draw(g, model1.explain_, dretBox[WNDRET_BOX_LEFT] + 8, y12,
									dretBox[WNDRET_BOX_RIGHT] - dretBox[WNDRET_BOX_LEFT] - 16, lineHeight2,
									Graphics.GetColorOfRGB(30, 30, 30), 4, 34);
							}
							y1 = GetBoxFooterY(dretBox[WNDRET_BOX_BOTTOM]);
							g.SetColor(60, 100, 200);
							// list1_ maps a slot code to a horseData_ index, with -1 for an empty
							// stall. A foal shows its growth time; other horses show age and
							// grade.
							if (list1_[list2_[select_]] == -1)
							{
								g.DrawString("この厩舎は空いています", 120, y1, 2);
							}
							else
							{
								HorseData horse = (HorseData)apdat_.horseData_.ElementAt(list1_[list2_[select_]]);
								if (horse.foal_)
								{
									g.DrawString(horse.GetGrowthTimeText(), 120, y1, 2);
								}
								else
								{
									g.DrawString(LT("<0>歳 <1>クラス", horse.age_ + "\t" + EntryData.GRADENAMES[horse.grade_]), 120, y1, 2);
								}
							}
						}
					}
					else if (type_ == 29)
					{
						// ショップ
						int wndHeight = 186;
						int footH = 21;
						int[] dret = DrawWindow(g, 218, wndHeight, "パンプキン邸", 8, 24, footH, WNDFLAG_BOX);
						int x1 = dret[WNDRET_BOX_LEFT] + 10;
						int y1 = GetBoxHeaderY(dret[WNDRET_BOX_TOP]);
						// The shop shows five rows at a time starting at scrollValue_. Row touches
						// carry 131072 | i with the list position.
						DrawScroll(g, dret, list1_.Length, 5, 0, 131072);
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("価格", dret[WNDRET_BOX_RIGHT] - 10, y1, 4);
						g.DrawString("在庫", dret[WNDRET_BOX_RIGHT] - 50 + 9, y1, 4);
						g.DrawString("合計", x1, y1, 17);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LT("<0>種類", list1_.Length), x1 + 65, y1, 4);
						y1 = dret[WNDRET_BOX_TOP] + 7;
						for (int i = scrollValue_; i < scrollValue_ + 5; i++)
						{
							if (i >= list1_.Length)
							{
								break;
							}
							int itemId = list1_[i];
							int textColor = select_ != i ? Graphics.GetColorOfRGB(30, 30, 30) : AppData.COLOR_SELECT_TEXT;
							if (select_ == i)
							{
								int bx = x1 + 20;
								g.SetColor(AppData.COLOR_SELECT_BG);
								g.FillRect(bx - 1, y1 - 1, dret[WNDRET_BOX_RIGHT] - 10 - bx + 2, 14);
							}
							int tx = x1 + 20;
							GameView.AddTouch(g, 11, tx - 1, y1 - 1, dret[WNDRET_BOX_RIGHT] - 10 - tx + 2, 14, 131072 | i, TouchOption.Create(16));
							ItemData item = apdat_.itemData_[itemId];
							g.SetColor(textColor);
							g.DrawString(LF("10,,+1"), item.name_, x1 + 20, y1, 17);
							// A price turns red when CheckMoney fails for it.
							g.SetColor(!apdat_.CheckMoney(item.price_) ? Graphics.GetColorOfRGB(255, 0, 0) : textColor);
							g.DrawString(LF("10,,+1"), MyFormBase.YEN(item.price_), dret[WNDRET_BOX_RIGHT] - 10, y1, 4);
							apdat_.DrawIcon(g, x1, y1 - 3, item.GetIcon());
							if (item.new_)
							{
								apdat_.resCom_.DrawSeb(g, x1 - 6, y1 - 2, 16);
							}
							// Stock is shown only for items with a saleNum_ other than -1 and
							// without flag 8, and is capped at 99 for display.
							if (item.saleNum_ != -1 && !item.Check(8) && type_ == 29)
							{
								int saleNum = item.saleNum_;
								if (saleNum > 99)
								{
									saleNum = 99;
								}
								apdat_.DrawNumImage(g, 23, saleNum, dret[WNDRET_BOX_RIGHT] - 50, y1 + 2, 0, 4);
							}
							if (select_ == i)
							{
								apdat_.resCom_.seb[1].Draw(g, x1 - 10, y1 + 6, apdat_.resCom_.img, -1);
							}
							y1 += 16;
							// The counter in list2_ for this item id goes up by one each time the
							// row is drawn, so it grows on every frame while the row is visible.
							list2_[item.id_]++;
						}
						if (list1_.Length == 0)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("10,,+1"), "在庫切れです", 120, y1, 2);
						}
						y1 = dret[WNDRET_BOX_BOTTOM] - 21 - 16;
						g.SetColor(AppData.COLOR_RULED_LINE);
						g.DrawLine(dret[WNDRET_BOX_LEFT] + 2, y1, dret[WNDRET_BOX_RIGHT] - 3, y1, 1f);
						y1 += 4;
						if (select_ < list1_.Length)
						{
							ItemData item = apdat_.itemData_[list1_[select_]];
							// Items with flag 8 or category 6 get a two-line explanation and no
							// owned count.
							bool noStock = item.Check(8) || item.category_ == 6;
							int explainH = 12;
							if (noStock)
							{
								explainH += 16;
							}
							TextLayout.Draw(LF("10,,+1"), g, item.explain_, dret[WNDRET_BOX_LEFT] + 10, y1,
								dret[WNDRET_BOX_RIGHT] - dret[WNDRET_BOX_LEFT] - 20, explainH,
								Graphics.GetColorOfRGB(30, 30, 30), 4, 34);
							if (!noStock)
							{
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString("所有数", 130, y1 + 16, 17);
								int haveNum = item.stock_;
								// For category 2 items the owned count comes from the chip model
								// named in purchaseScript_[0][1] rather than from stock_.
								if (item.category_ == 2)
								{
									haveNum = apdat_.chipModels_[item.purchaseScript_[0][1]].haveNum_;
								}
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(LT("", haveNum), dret[WNDRET_BOX_RIGHT] - 10, y1 + 16, 4);
							}
						}
						y1 = GetBoxFooterY(dret[WNDRET_BOX_BOTTOM]);
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("タッチで購入します", 120, y1, 2);
					}
					else
					{
						// Every type_ not handled above is drawn by _draw2.
						_draw2(g);
					}
				}
			}
		}
	}
}
