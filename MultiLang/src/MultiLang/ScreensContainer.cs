/*
 * Hosts ScreenBounds child panes that the user can select, move and resize with the left mouse
 * button. A left press picks the front-most visible pane under the pointer. It records which edge,
 * corner or centre was hit and where the press started. Without Ctrl, a press outside every active
 * pane first clears the selection, and with Ctrl held earlier panes stay selected. While the
 * button is held, each move applies the offset from the press point to every active pane's saved
 * bounds, and a release saves the resulting bounds as the base for the next drag. With no button
 * held, moving only updates the cursor shape and a tooltip, and resizing the container scales
 * every pane by the ratio of new to previous client size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace MultiLang
{
    /// <summary>
    /// 複数のスクリーンが格納されたユーザーコントロール
    /// </summary>
    public class ScreensContainer : UserControl
    {
        /// <summary>
        /// アクティブになっているスクリーン
        /// </summary>
        class ActiveScreen
        {
            // フィールド
            /// <summary>
            /// スクリーンの枠
            /// </summary>
            public ScreenBounds Screen
            {
                // プロパティ
                get;
                set;
            }
            /// <summary>
            /// 立ち上げ時のサイズ
            /// </summary>
            public Size OriginalSize
            {
                // プロパティ
                get;
                set;
            }
            /// <summary>
            /// 立ち上げ時の位置
            /// </summary>
            public Point OriginalLocation
            {
                // プロパティ
                get;
                set;
            }
            /// <summary>
            /// インスタンスの初期化
            /// </summary>
            /// <param name="screen">スクリーンの枠</param>
            /// <param name="originalSize">立ち上げ時のサイズ</param>
            /// <param name="originalLocation">立ち上げ時の位置</param>
            public ActiveScreen(ScreenBounds screen, Size originalSize, Point originalLocation)
            {
                // The size and location stored here are the base that ModifyScreen adds the
                // pointer offset to. ActivateScreen and OnMouseUp refresh them from the pane's
                // current bounds.
                Screen = screen;
                OriginalSize = originalSize;
                OriginalLocation = originalLocation;
            }
        }

        // フィールド
        /// <summary>
        /// ツールチップ
        /// </summary>
        ToolTip toolTip = new ToolTip();
        /// <summary>
        /// アクティブになっているスクリーン
        /// </summary>
        List<ActiveScreen> activeScreens;
        /// <summary>
        /// マウスのカーソル位置
        /// </summary>
        CursorPosition cursorPosition;
        /// <summary>
        /// 前回のマウスの位置
        /// </summary>
        Point previousMouseLocation = Point.Empty;
        /// <summary>
        /// 立ち上げ時のマウスの位置
        /// </summary>
        Point originalMouseLocation;
        /// <summary>
        /// 前回のクライアント領域のサイズ
        /// </summary>
        Size previousSize;
        
        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        public ScreensContainer()
        {
            // アクティブになっているスクリーンを記録する配列のメモリを確保する
            activeScreens = new List<ActiveScreen>();

            // 前回のクライアント領域のサイズを記録する
            previousSize = this.Size;
            
            // 最小のサイズを設定する（16:9）
            MinimumSize = new Size(160, 90);
            // Child panes cover their own area, so this black background shows only where no
            // visible pane lies.
            BackColor = Color.Black;
        }

        /// <summary>
        /// Only a left press changes the selection, the edge state or the drag start. Other buttons
        /// still raise the base event and leave all of these as they were.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // 基本クラスのイベントハンドラを呼び出す
            base.OnMouseDown(e);

            // マウスのカーソル位置を記録する
            Point mouseLocation = e.Location;

            // マウスの左ボタンが押されていない場合は何もしない
            if (!e.Button.HasFlag(MouseButtons.Left))
            {
                return;
            }

            // 指定したマウスの位置に当たり判定がある場合はアクティブ状態にする
            ActivateScreen(mouseLocation);
        }

        /// <summary>
        /// A move with the left button held is a drag applied to all active panes. Without it the
        /// move only refreshes the cursor and tooltip, so hovering never changes a pane's bounds.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // 基本クラスのイベントハンドラを呼び出す
            base.OnMouseMove(e);

            // マウスのカーソル位置を記録する
            Point mouseLocation = e.Location;

            // マウスの左ボタンが押されていない場合は、カーソルの種類を更新して終わる
            if (!e.Button.HasFlag(MouseButtons.Left))
            {
                UpdateCursor(mouseLocation);
                return;
            }

            // アクティブになっているスクリーンを変更する
            ModifyScreen(mouseLocation);
        }

        /// <summary>
        /// This runs for a release of any button. It reads only the active list, so it does nothing
        /// when no pane is active.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // 基本クラスのイベントハンドラを呼び出す
            base.OnMouseUp(e);

            // アクティブになっているスクリーンの立ち上げ時のサイズと位置を記録する
            foreach (var activeScreen in activeScreens)
            {
                var screen = activeScreen.Screen;
                // The new bounds become the base for the next drag.
                activeScreen.OriginalSize = screen.Size;
                activeScreen.OriginalLocation = screen.Location;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // 基本クラスのイベントハンドラを呼び出す
            base.OnSizeChanged(e);

            // クライアント領域のサイズが小さい場合は何もしない
            if (this.Width <= 0 || this.Height <= 0)
            {
                // A zero or negative client size leaves both the panes and previousSize untouched,
                // so the next real size is scaled from the last real one.
                return;
            }

            // クライアント領域のサイズを変更する前のサイズを記録する
            if (previousSize.Width <= 0 || previousSize.Height <= 0)
            {
                // If the stored previous size is zero or negative, the current size is used
                // instead. The scales then come out as 1.0 and the panes keep their bounds this
                // time, which also avoids dividing by zero.
                previousSize.Width = this.Width;
                previousSize.Height = this.Height;
            }

            // クライアント領域のサイズの縮尺を計算する
            double widthScale = (double)this.Width / previousSize.Width;
            // Each scale is new over old per axis. For example, growing from 640x360 to 1280x720
            // gives 2.0 and 2.0, so a pane at (10,20) sized 100x50 becomes (20,40) sized 200x100,
            // with each result cut down to an int.
            double heightScale = (double)this.Height / previousSize.Height;

            // 各スクリーンのサイズと位置を変更する
            foreach (var screen in ScreensOrderByZ)
            {
                // サイズが小さい場合は何もしない
                if (screen.Width <= 0 || screen.Height <= 0)
                {
                    // A pane with no area is skipped and keeps its location as well as its size.
                    continue;
                }

                // 各スクリーンのサイズと位置を変更する
                screen.Size = new Size((int)(screen.Width * widthScale), (int)(screen.Height * heightScale));
                // Positions scale by the same ratios as sizes, so a pane keeps its relative place.
                // For example, going from 800 to 400 wide turns Left 200 into 100 and Width 300
                // into 150.
                screen.Location = new Point((int)(screen.Left * widthScale), (int)(screen.Top * heightScale));
            }

            // クライアント領域のサイズを変更する前のサイズを更新する
            previousSize = Size;
        }

        /// <summary>
        /// アクティブになっているスクリーンを取得する
        /// </summary>
        List<ActiveScreen> ActiveScreens
        {
            // プロパティ
            get
            {
                // Returns the field's own list, so Clear and Add through this property change
                // activeScreens directly.
                return activeScreens;
            }
        }

        /// <summary>
        /// スクリーンを取得する
        /// </summary>
        public IEnumerable<ScreenBounds> Screens
        {
            // プロパティ
            get
            {
                // Screens is ordered by the Index of each pane. ScreensOrderByZ is ordered by the
                // child index, so the front-most pane comes first after BringToFront.
                var controls = from c in Controls.Cast<Control>() where c is ScreenBounds orderby (c as ScreenBounds).Index select c;
                return controls.Cast<ScreenBounds>();
            }
        }

        /// <summary>
        /// Zオーダーに基づいて並べ替えたスクリーンを取得する
        /// </summary>
        IEnumerable<ScreenBounds> ScreensOrderByZ
        {
            // プロパティ
            get
            {
                // In Windows Forms, child index 0 is the front-most control, so ascending order
                // runs front to back. Hit tests that walk this order stop at the top pane under
                // the pointer.
                var controls = from c in Controls.Cast<Control>() where c is ScreenBounds orderby Controls.GetChildIndex(c) select c;
                return controls.Cast<ScreenBounds>();
            }
        }

        /// <summary>
        /// コントロールキーが押されているかどうかを取得する
        /// </summary>
        bool IsPressedControlKey
        {
            // プロパティ
            get
            {
                // Reads the keyboard state at the moment of the call rather than a value carried
                // with the mouse event.
                return Control.ModifierKeys.HasFlag(Keys.Control);
            }
        }

        /// <summary>
        /// 指定したマウスの位置に当たり判定がある場合はアクティブ状態にする
        /// </summary>
        /// <param name="mouseLocation">マウスのカーソル位置</param>
        void ActivateScreen(Point mouseLocation)
        {
            // アクティブになっているスクリーンの今のサイズと位置を立ち上げ時のサイズと位置にする
            // (コンテナのサイズの変更や初期配置に戻す操作でも動くため)
            foreach (var activeScreen in activeScreens)
            {
                activeScreen.OriginalSize = activeScreen.Screen.Size;
                activeScreen.OriginalLocation = activeScreen.Screen.Location;
            }

            // コントロールキーが押されていない場合
            if (!IsPressedControlKey)
            {
                // 立ち上げ時のマウスのカーソル位置がスクリーンの当たり判定に接触しているかどうかを検証する
                if (!activeScreens.Exists(activeScreen => { var screen = activeScreen.Screen; return screen.Visible && screen.Bounds.Contains(mouseLocation); }))
                {
                    // 非アクティブ状態にする
                    foreach (var activeScreen in activeScreens)
                    {
                        // Reached only without Ctrl and when the press misses every active pane; a
                        // press on any active pane keeps the whole group so it can be dragged
                        // together. IsModifiable is cleared before the list is emptied, because
                        // afterwards those panes can no longer be reached through it.
                        activeScreen.Screen.IsModifiable = false;
                    }

                    // アクティブになっているスクリーンをクリアする
                    ActiveScreens.Clear();
                }
            }

            // 各スクリーンを判定する
            foreach (ScreenBounds screen in ScreensOrderByZ)
            {
                // 当たり判定に接触しているかどうかを検証する
                if (screen.Visible && screen.Bounds.Contains(mouseLocation))
                {
                    // アクティブになっているスクリーンの記録に存在するかどうかを検証する
                    if (!ActiveScreens.Exists(activeScreen => activeScreen.Screen == screen))
                    {
                        // アクティブになっているスクリーンを記録する
                        ActiveScreens.Add(new ActiveScreen(screen, screen.Size, screen.Location));
                    }

                    // アクティブ状態にする
                    screen.IsModifiable = true;

                    // 最前面に表示する
                    screen.BringToFront();

                    // マウスのカーソルの位置を記録する
                    cursorPosition = GetCursorPosition(mouseLocation, screen);

                    // 立ち上げ時のマウスの位置を記録する
                    originalMouseLocation = mouseLocation;

                    // 処理を終了する
                    return;
                }
            }

            // 立ち上げ時のマウスの位置とカーソル位置をクリアする
            originalMouseLocation = Point.Empty;
            // Reached only when no visible pane contains the point. The drag start and edge state
            // are reset so a later move does not reuse the edge from an earlier press.
            cursorPosition = CursorPosition.None;
        }

        /// <summary>
        /// アクティブになっているスクリーンを変更する
        /// </summary>
        /// <param name="mouseLocation">マウスのカーソル位置</param>
        void ModifyScreen(Point mouseLocation)
        {
            // アクティブになっているスクリーンの記録が存在しない場合は何もしない
            if (activeScreens.Count <= 0)
            {
                // An empty active list, for example after a press on empty space without Ctrl,
                // leaves nothing to drag.
                return;
            }

            // 立ち上げ時のマウスの位置からの差分を計算する
            int widthDiff = mouseLocation.X - originalMouseLocation.X;
            // The offset is measured from the press point, not from the previous move, and added
            // to the bounds saved at press time, so each move recomputes the bounds instead of
            // stacking small steps. For example, a press at (100,100) and a move to (130,90) give
            // widthDiff 30 and heightDiff -10.
            int heightDiff = mouseLocation.Y - originalMouseLocation.Y;

            // スクリーンの幅の最小値を取得する
            int minWidth = ScreenBounds.MinWidth;

            // アクティブになっている各スクリーンを変更する
            foreach (var activeScreen in activeScreens)
            {
                // スクリーンを取得する
                ScreenBounds screen = activeScreen.Screen;

                // スクリーンの立ち上げ時のサイズと位置を取得する
                Size originalSize = activeScreen.OriginalSize;
                // Size and Point are structs, so the edits below change only these local copies
                // until they are assigned back to the pane.
                Point originalLocation = activeScreen.OriginalLocation;

                // 左端のような場合はスクリーンの左端のX座標をマウスの位置から差分ぶん移動させる
                if (cursorPosition.HasFlag(CursorPosition.Left))
                {
                    // Dragging the left edge by widthDiff shrinks the width and moves the left by
                    // the same amount, so the right edge stays put. For example, left 50 and width
                    // 200 with widthDiff 30 become left 80 and width 170.
                    originalSize.Width -= widthDiff;

                    // スクリーンの幅が小さい場合はスクリーンの左端のX座標を移動させない
                    if (originalSize.Width < minWidth)
                    {
                        originalSize.Width = minWidth;

                        // When the left edge hits the minimum width the right edge stays where it
                        // is now, so the left edge is placed at the current right minus the
                        // minimum width.
                        originalLocation.X = screen.Right - minWidth;
                    }
                    else
                    {
                        originalLocation.X += widthDiff;
                    }
                }

                // 上端のような場合はスクリーンの上端のY座標をマウスの位置から差分ぶん移動させる
                if (cursorPosition.HasFlag(CursorPosition.Top))
                {
                    // The top edge works like the left one. Top 40 and height 100 with heightDiff
                    // -10 become top 30 and height 110.
                    originalSize.Height -= heightDiff;

                    // スクリーンの高さが小さい場合はスクリーンの上端のY座標を移動させない
                    if (originalSize.Height < minWidth)
                    {
                        originalSize.Height = minWidth;

                        // As on the left edge, the bottom stays fixed and the top is placed at the
                        // current bottom minus the minimum, which is ScreenBounds.MinWidth here as
                        // well.
                        originalLocation.Y = screen.Bottom - minWidth;
                    }
                    else
                    {
                        originalLocation.Y += heightDiff;
                    }
                }

                // 右端のような場合はスクリーンの右端のX座標をマウスの位置から差分ぶん移動させる
                if (cursorPosition.HasFlag(CursorPosition.Right))
                {
                    // The right edge changes only the width, and the location stays at its base,
                    // so the left edge is fixed. For example, width 200 with widthDiff -30 becomes
                    // 170.
                    originalSize.Width += widthDiff;

                    // スクリーンの幅が小さい場合はスクリーンの右端のX座標を移動させない
                    if (originalSize.Width < minWidth)
                    {
                        // Clamping here leaves the location alone, since the left edge is the one
                        // held in place.
                        originalSize.Width = minWidth;
                    }
                }

                // 下端のような場合はスクリーンの下端のY座標をマウスの位置から差分ぶん移動させる
                if (cursorPosition.HasFlag(CursorPosition.Bottom))
                {
                    // The bottom edge changes only the height, and the top stays at its base. For
                    // example, height 100 with heightDiff 25 becomes 125.
                    originalSize.Height += heightDiff;

                    // スクリーンの高さが小さい場合はスクリーンの下端のY座標を移動させない
                    if (originalSize.Height < minWidth)
                    {
                        originalSize.Height = minWidth;
                    }
                }

                // 中央の場合はスクリーンを移動する。
                if (cursorPosition == (CursorPosition.Center | CursorPosition.Middle))
                {
                    // The whole pane moves only when the press fell inside both grips, where
                    // GetCursorPosition returns exactly Center plus Middle. Edge and corner
                    // presses take the branches above instead.
                    originalLocation.X += widthDiff;
                    originalLocation.Y += heightDiff;
                }

                // 移動量を計算してスクリーンの左端と上端の位置を変更する
                screen.Size = originalSize;
                // Every active pane gets the same offset and the same edge state, which comes from
                // the one pane that was pressed. A group built with Ctrl therefore moves or
                // resizes together on that edge.
                screen.Location = originalLocation;

                // スクリーンを再描画させる
                screen.Invalidate();
            }
        }

        /// <summary>
        /// マウスのカーソルの種類やヒントを更新する
        /// </summary>
        /// <param name="mouseLocation">マウスのカーソル位置</param>
        /// <remarks>
        /// マウスボタンが押されていない場合にマウスのカーソルが移動したときに実行する。
        /// </remarks>
        void UpdateCursor(Point mouseLocation)
        {
            // 何かのスクリーンの当たり判定に接触しているかどうかを記憶する
            bool isPointIn = false;

            // マウスのカーソルの種類を更新する
            CursorPosition cursorPosition;
            // The walk goes front to back. Only the first visible pane under the pointer sets the
            // cursor and tooltip and is marked IsMouseOver, while every other pane, including ones
            // behind it at the same point, is marked not over.
            foreach (var screen in ScreensOrderByZ)
            {
                // カーソルの位置がいずれかのスクリーンの当たり判定の内側の場合
                if (!isPointIn && screen.Visible)
                {
                    // 接地しているかどうかを検証する。
                    if (screen.Bounds.Contains(mouseLocation))
                    {
                        // カーソルの位置から、マウスのカーソルの種類を決定する
                        cursorPosition = GetCursorPosition(mouseLocation, screen);

                        // マウスのカーソルの種類を変更する
                        if (cursorPosition.HasFlag(CursorPosition.Left))
                        {
                            // Left with Top is the top-left corner and resizes along the NW-SE
                            // diagonal. Left with Bottom is the bottom-left corner on the NE-SW
                            // diagonal.
                            if (cursorPosition.HasFlag(CursorPosition.Top))
                            {
                                Cursor = Cursors.SizeNWSE;
                            }
                            else if (cursorPosition.HasFlag(CursorPosition.Bottom))
                            {
                                Cursor = Cursors.SizeNESW;
                            }
                            else
                            {
                                Cursor = Cursors.SizeWE;
                            }
                        }
                        else if (cursorPosition.HasFlag(CursorPosition.Right))
                        {
                            // The right side mirrors the left: top-right uses NE-SW and
                            // bottom-right uses NW-SE.
                            if (cursorPosition.HasFlag(CursorPosition.Top))
                            {
                                Cursor = Cursors.SizeNESW;
                            }
                            else if (cursorPosition.HasFlag(CursorPosition.Bottom))
                            {
                                Cursor = Cursors.SizeNWSE;
                            }
                            else
                            {
                                Cursor = Cursors.SizeWE;
                            }
                        }
                        else if (cursorPosition.HasFlag(CursorPosition.Top))
                        {
                            // Top or bottom alone, with the horizontal flag Center, resize only
                            // vertically.
                            Cursor = Cursors.SizeNS;
                        }
                        else if (cursorPosition.HasFlag(CursorPosition.Bottom))
                        {
                            Cursor = Cursors.SizeNS;
                        }
                        else
                        {
                            // Since each axis yields one flag, only Center with Middle reaches
                            // here: the area that moves the pane.
                            Cursor = Cursors.SizeAll;
                        }

                        // ヒントを表示する
                        if (!screen.IsMouseOver || mouseLocation != previousMouseLocation)
                        {
                            // The tooltip is shown again when the pointer enters this pane or
                            // moves to a new point inside it. A move event at an unchanged point
                            // over the same pane leaves it alone.
                            toolTip.Show(screen.Caption, this, mouseLocation);
                        }

                        // 接地しているスクリーンであることを記憶する
                        isPointIn = true;

                        // マウスのカーソルがスクリーンの範囲内であることを記憶する
                        screen.IsMouseOver = true;

                        // 次のスクリーンへ進む
                        continue;
                    }
                }

                // マウスのカーソルがスクリーンの範囲外であることを記憶する
                screen.IsMouseOver = false;
            }

            // スクリーンがいずれも接地していない場合はマウスのカーソルを標準に戻す
            if (!isPointIn)
            {
                // Only when no visible pane holds the pointer is the arrow cursor restored and the
                // tooltip hidden.
                Cursor = Cursors.Arrow;
                toolTip.Hide(this);
            }

            // マウスのカーソルの位置を記録する
            previousMouseLocation = mouseLocation;
        }

        /// <summary>
        /// カーソルの位置から、マウスのカーソルの種類を決定する
        /// </summary>
        /// <param name="mouseLocation">マウスのカーソル位置</param>
        /// <param name="screen">スクリーン</param>
        /// <returns>マウスのカーソルの種類</returns>
        CursorPosition GetCursorPosition(Point mouseLocation, ScreenBounds screen)
        {
            // スクリーンが指定されていない場合はカーソルの位置を「無し」にする
            if (screen == null || !screen.Bounds.Contains(mouseLocation))
            {
                // Returns None both for a null pane and for a point outside it, so callers need no
                // separate check.
                return CursorPosition.None;
            }

            // カーソルの種類を計算して返す
            CursorPosition cursorPosition = CursorPosition.None;
            // Each axis gives exactly one flag. The left and top tests come first, so on a pane
            // narrower than two grip widths they win over right and bottom.
            if (mouseLocation.X <= screen.Left + ScreenBounds.GripWidth)
            {
                // 左
                cursorPosition |= CursorPosition.Left;
            }
            else if (mouseLocation.X >= screen.Right - ScreenBounds.GripWidth)
            {
                // 右
                cursorPosition |= CursorPosition.Right;
            }
            else
            {
                // 中
                cursorPosition |= CursorPosition.Center;
            }
            // For example, with grip width g, a pane with Top 100 and Bottom 300 gives Top for Y
            // up to 100+g, Bottom for Y from 300-g, and Middle between.
            if (mouseLocation.Y <= screen.Top + ScreenBounds.GripWidth)
            {
                // 上
                cursorPosition |= CursorPosition.Top;
            }
            else if (mouseLocation.Y >= screen.Bottom - ScreenBounds.GripWidth)
            {
                // 下
                cursorPosition |= CursorPosition.Bottom;
            }
            else
            {
                // 中央
                cursorPosition |= CursorPosition.Middle;
            }
            // UpdateCursor maps this combined value to a cursor shape, and ModifyScreen maps it to
            // the edges it moves.
            return cursorPosition;
        }
    }
}
