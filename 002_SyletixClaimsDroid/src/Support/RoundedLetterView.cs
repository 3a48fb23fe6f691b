/*
 * Draws a filled circle with centred text, such as an initial, inside a View. Init reads the XML
 * attributes once, with built-in defaults as fallback, and creates the two paints. Each setter
 * stores its value and then updates those existing paints in place through InvalidatePaints or
 * InvalidateTextPaints, which also request a redraw. OnMeasure chooses the circle's diameter as
 * the smaller of the resolved width and height. OnDraw centres that square in the view and draws
 * the oval and the text.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using System;
using Color = Android.Graphics.Color;
using Paint = Android.Graphics.Paint;

namespace Syletix.Claims.Droid.Support
{
    public class RoundedLetterView : View
    {
        private static Color DEFAULT_TITLE_COLOR = Color.White;
        private static Color DEFAULT_BACKGROUND_COLOR = Color.Cyan;
        /// <summary>
        /// Size in pixels, used by ResolveSize when the parent imposes no size; an AT_MOST limit
        /// below 96 wins.
        /// </summary>
        private static readonly int DEFAULT_VIEW_SIZE = 96;
        /// <summary>
        /// Fallback for GetDimension, so it is a pixel value, not sp.
        /// </summary>
        private static float DEFAULT_TITLE_SIZE = 25;
        private static string DEFAULT_TITLE = "A";

        Color mTitleColor = DEFAULT_TITLE_COLOR;
        Color mBackgroundColor = DEFAULT_BACKGROUND_COLOR;

        TextPaint mTitleTextPaint;
        Paint mBackgroundPaint;
        RectF mInnerRectF;

        string mText = DEFAULT_TITLE;
        float mTitleSize = DEFAULT_TITLE_SIZE;
        Typeface mFont = Typeface.DefaultFromStyle(TypefaceStyle.Normal);

        int mViewSize;
        /// <summary>
        /// Set only by OnDraw and read only by the console log in SetText.
        /// </summary>
        bool OnDrawWasCalled;

        public RoundedLetterView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public RoundedLetterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public RoundedLetterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init(attrs, defStyle);
        }

        void Init(IAttributeSet attrs, int defStyle)
        {
            TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.RoundedLetterView, defStyle, 0);

            if (a.HasValue(Resource.Styleable.RoundedLetterView_title_text))
            {
                mText = a.GetString(Resource.Styleable.RoundedLetterView_title_text);
            }

            mTitleColor = a.GetColor(Resource.Styleable.RoundedLetterView_title_color, (int)DEFAULT_TITLE_COLOR);
            mBackgroundColor = a.GetColor(Resource.Styleable.RoundedLetterView_background_color, (int)DEFAULT_BACKGROUND_COLOR);
            mTitleSize = a.GetDimension(Resource.Styleable.RoundedLetterView_title_size, DEFAULT_TITLE_SIZE);

            // Recycle hands the TypedArray back to the system; it must not be read after this
            // point.
            a.Recycle();

            mTitleTextPaint = new TextPaint
            {
                Flags = PaintFlags.AntiAlias,
                TextAlign = Paint.Align.Center,
                LinearText = true,
                Color = mTitleColor,
                TextSize = mTitleSize
            };

            mTitleTextPaint.SetTypeface(mFont);

            mBackgroundPaint = new Paint
            {
                Flags = PaintFlags.AntiAlias,
                Color = mBackgroundColor
            };

            mBackgroundPaint.SetStyle(Paint.Style.Fill);

            mInnerRectF = new RectF();
        }

        /// <summary>
        /// The paint keeps its own copies of font, size and colour, so every text setter has to
        /// come through here, or the change would not show.
        /// </summary>
        void InvalidateTextPaints()
        {
            mTitleTextPaint.SetTypeface(mFont);
            mTitleTextPaint.TextSize = mTitleSize;
            mTitleTextPaint.Color = mTitleColor;

            Invalidate();
        }

        void InvalidatePaints()
        {
            mBackgroundPaint.Color = mBackgroundColor;

            Invalidate();
        }

        /// <summary>
        /// Example: a parent giving exactly 200x120 yields width 200, height 120 and a diameter of
        /// 120. An unspecified parent yields 96x96.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int width = ResolveSize(DEFAULT_VIEW_SIZE, widthMeasureSpec);
            int height = ResolveSize(DEFAULT_VIEW_SIZE, heightMeasureSpec);

            mViewSize = Math.Min(width, height);

            SetMeasuredDimension(width, height);
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (mText != null)
            {
                mInnerRectF.Set(0, 0, mViewSize, mViewSize);
                // Centres the square in the view with integer division. For Width 200, Height 120
                // and mViewSize 120, the square moves 40 right and 0 down.
                mInnerRectF.Offset((Width - mViewSize) / 2, (Height - mViewSize) / 2);

                float cx = mInnerRectF.CenterX();
                float cy = mInnerRectF.CenterY();

                int x = (int)cx;
                // Ascent is negative and descent positive, so their halved sum shifts the baseline
                // until the text's middle sits on cy. Example: ascent -20 and descent 6 give
                // (6-20)/2 = -7, so y = cy + 7.
                int y = (int)(cy - (mTitleTextPaint.Descent() + mTitleTextPaint.Ascent()) / 2);

                canvas.DrawOval(mInnerRectF, mBackgroundPaint);
                canvas.DrawText(mText, x, y, mTitleTextPaint);
            }
            else
            {
                // With null text, nothing is drawn, not even the circle, and another draw is
                // requested. The view keeps redrawing until text is set.
                Invalidate();
            }

            OnDrawWasCalled = true;
        }

        /// <summary>
        /// The property that RoundedLetterViewTextTargetBinding writes to. It has the same effect
        /// as SetText, without the log line.
        /// </summary>
        public string Text
        {
            get { return mText; }
            set
            {
                mText = value;
                Invalidate();
            }
        }

        public string GetText() { return mText; }
        public void SetText(string text)
        {
            Console.WriteLine($"ON DRAW CALLED?: {OnDrawWasCalled} {text}");
            mText = text;
            Invalidate();
        }

        public Color GetBackgroundColor() { return mBackgroundColor; }
        /// <summary>
        /// Doesn't call the base method. Only the circle's fill changes, and the area outside the
        /// circle keeps whatever background the View already has.
        /// </summary>
        public override void SetBackgroundColor(Color backgroundColor)
        {
            mBackgroundColor = backgroundColor;
            InvalidatePaints();
        }

        public float GetTitleSize() { return mTitleSize; }
        /// <summary>
        /// The value goes straight to TextPaint.TextSize, so it is in pixels.
        /// </summary>
        public void SetTitleSize(float titleSize)
        {
            mTitleSize = titleSize;
            InvalidateTextPaints();
        }

        public void SetTextTypeface(Typeface font)
        {
            mFont = font;
            InvalidateTextPaints();
        }

        public void SetTitleColor(Color titleColor)
        {
            mTitleColor = titleColor;
            InvalidateTextPaints();
        }
    }
}
