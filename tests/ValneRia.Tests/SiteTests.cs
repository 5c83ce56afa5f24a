/*
 * Drives a MainForm, opened by Open on a fresh Folder() with a user name, against the site whose
 * folder StandIns gives. The tests check the online counter, sign-in and the skin preview. Private
 * controls are read by name through Get and private handlers are run through Call. WaitFor polls
 * for results that arrive later. Each form is closed in finally, so a failed assertion leaves no
 * window open. The "launcher" collection keeps these tests from running in parallel with the other
 * classes in it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ValneRia.Tests.Launcher;

namespace ValneRia.Tests {

    [Collection("launcher")]
    public class SiteTests {

        private readonly StandIns standIns;

        public SiteTests(StandIns standIns) {
            this.standIns = standIns;
        }

        [Fact]
        public void Online_ShowsTheServersCount() {
            MainForm form = Open(Folder(), "Steve");
            try {
                // the first ping comes once the window is up
                WaitFor(() => Get<Label>(form, "labelOnline").Text == "7 / 50", 20);
                MainForm.ProgressBar bar = Get<MainForm.ProgressBar>(form, "progressBar");
                // The bar mirrors the label "7 / 50": its value is 7 and its maximum is 50.
                Assert.Equal(7, bar.Value);
                Assert.Equal(50, bar.Maximum);
            } finally {
                Close(form);
            }
        }

        [Fact]
        public void Login_RightPassword_SavesTheLoginAndStartsTheGameWithTheToken() {
            String folder = Folder();
            // An empty name makes the fields start empty, so they are filled here as a user would
            // fill them.
            MainForm form = Open(folder, "");
            try {
                // a click on a field, then typing, as a user would
                Get<Button>(form, "buttonUsername").PerformClick();
                Get<TextBox>(form, "UsernameTextBox").Text = "Steve";
                Get<Button>(form, "buttonPassword").PerformClick();
                Get<TextBox>(form, "PasswordTextBox").Text = "secret";
                Assert.Equal("Steve", Get<Label>(form, "labelUsername").Text);
                // The label shows one asterisk per typed character: "secret" has six letters, so
                // it shows six asterisks.
                Assert.Equal("******", Get<Label>(form, "labelPassword").Text);
                Get<Button>(form, "buttonLogin").PerformClick();

                // Waits both for the token in the game's command line and for the form to be
                // visible again.
                WaitFor(() => Game(folder).Contains("--accessToken") && form.Visible, 60);
                String[] lastlogin = File.ReadAllLines(Path.Combine(folder, "lastlogin"));
                // lastlogin holds the name, uuid and RAM on three lines. The uuid is compared with
                // itself because it comes from the site's answer, and RAM 2 matches -Xmx2G below.
                Assert.Equal(new String[] { "Steve", lastlogin[1], "2" }, lastlogin);
                // The doubled braces escape the interpolation. Thirty-two lowercase hex digits are
                // what the site's Guid.ToString("N") gives.
                Assert.Matches($"-Xmx2G .* --username Steve --uuid {lastlogin[1]} --accessToken [0-9a-f]{{32}}$", Game(folder));
                Assert.True(Get<Button>(form, "buttonLogin").Enabled);
            } finally {
                Close(form);
            }
        }

        [Fact]
        public void Login_WrongPasswordEnablesTheFormAgain_EmptyFieldsSendNothing() {
            String folder = Folder();
            MainForm form = Open(folder, "Steve");
            try {
                TextBox username = Get<TextBox>(form, "UsernameTextBox"), password = Get<TextBox>(form, "PasswordTextBox");
                Button login = Get<Button>(form, "buttonLogin");
                password.Text = "wrong";
                login.PerformClick();
                // The button is disabled at once, before the site's 403 arrives.
                Assert.False(login.Enabled);
                WaitFor(() => login.Enabled, 20);
                Assert.True(username.Enabled && password.Enabled);
                // A refused sign-in saves nothing.
                Assert.False(File.Exists(Path.Combine(folder, "lastlogin")));

                // The request count is taken here; the two clicks with an empty field below must
                // not add to it.
                int requests = standIns.Requests.Count;
                password.Text = "";
                // The handler is called directly with null sender and arguments; an emptied field
                // shows its label's own text again.
                Call(form, "PasswordTextBox_LostFocus", null, null);
                Assert.Equal("Пароль", Get<Label>(form, "labelPassword").Text);
                login.PerformClick();
                username.Text = "";
                password.Text = "secret";
                Call(form, "UsernameTextBox_LostFocus", null, null);
                Assert.Equal("Логин", Get<Label>(form, "labelUsername").Text);
                login.PerformClick();
                // The pause gives any request time to reach the site before the count is compared.
                Thread.Sleep(1000);
                Assert.Equal(requests, standIns.Requests.Count);
                Assert.True(login.Enabled);
            } finally {
                Close(form);
            }
        }

        [Fact]
        public void Login_GameOrSiteFailing_EnablesTheFormAgain() {
            String folder = Folder();
            // a jre without java: the update goes on, the game does not start
            Directory.CreateDirectory(Path.Combine(folder, "jre"));
            MainForm form = Open(folder, "Steve");
            // SITE_ADDRESS is private and static, so it is changed by reflection. It is restored
            // in finally, or later tests in the same process would still use the changed address.
            FieldInfo site = typeof(MainForm).GetField("SITE_ADDRESS", BindingFlags.NonPublic | BindingFlags.Static);
            object address = site.GetValue(null);
            try {
                Button login = Get<Button>(form, "buttonLogin");
                Get<TextBox>(form, "PasswordTextBox").Text = "secret";
                login.PerformClick();
                WaitFor(() => login.Enabled && form.Visible, 60);
                Assert.True(File.Exists(Path.Combine(folder, "lastlogin")));
                Assert.Equal("", Game(folder));
                // A game that failed to start still leaves the form able to start again.
                Assert.True(form.CanStart());

                // no site: neither the login nor the update of a start with a token keep the form disabled
                site.SetValue(null, "http://127.0.0.1:1/");
                login.PerformClick();
                WaitFor(() => login.Enabled, 20);
                // Runs the update path of a start that already has a token.
                Call(form, "UpgradeAndStart", "token-7");
                WaitFor(() => login.Enabled && form.CanStart(), 20);
                // The loading bar is hidden again after the failure.
                Assert.False(Get<Control>(form, "loadingBar").Visible);
            } finally {
                site.SetValue(null, address);
                Close(form);
            }
        }

        [Theory]
        [InlineData("Notch", 64, false)]
        [InlineData("Steve", 32, false)]
        [InlineData("Alex", 64, true)]
        public void Profile_DrawsTheFrontOfTheSkin(String name, int height, bool slim) {
            // Each body part gets its own colour, so every preview pixel can be traced back to the
            // part drawn from it.
            Color head = Color.Red, body = Color.Lime, rightArm = Color.Blue, rightLeg = Color.Yellow, leftArm = Color.Cyan, leftLeg = Color.Magenta;
            using (Bitmap skin = new Bitmap(64, height)) {
                using (Graphics g = Graphics.FromImage(skin)) {
                    // These are the front faces: head 8x8 at (8,8), body 8x12 at (20,20), arms and
                    // legs 4x12. The left arm and leg lie below row 32, so on a 64x32 bitmap they
                    // are clipped away.
                    g.FillRectangle(new SolidBrush(head), 8, 8, 8, 8);
                    g.FillRectangle(new SolidBrush(body), 20, 20, 8, 12);
                    g.FillRectangle(new SolidBrush(rightArm), 44, 20, 4, 12);
                    g.FillRectangle(new SolidBrush(rightLeg), 4, 20, 4, 12);
                    g.FillRectangle(new SolidBrush(leftArm), 36, 52, 4, 12);
                    g.FillRectangle(new SolidBrush(leftLeg), 20, 52, 4, 12);
                }
                // The site lists a SKIN texture for a name only when this file exists.
                skin.Save(Path.Combine(standIns.Site, "skins", name + ".png"), ImageFormat.Png);
            }

            MainForm form = Open(Folder(), name);
            try {
                Get<Button>(form, "buttonProfile").PerformClick();
                MainForm.SkinPrevirew preview = Get<MainForm.SkinPrevirew>(form, "pictureBoxSkinBG");
                WaitFor(() => Get<Bitmap>(preview, "skinPreview") != null, 20);
                Bitmap front = Get<Bitmap>(preview, "skinPreview");
                // Sixteen is a 4-pixel arm, the 8-pixel body and another arm; thirty-two is the
                // 8-pixel head, the 12-pixel body and the 12-pixel legs.
                Assert.Equal(new Size(16, 32), front.Size);
                // By these checks the head spans x 4 to 11 and y 0 to 7, the body y 8 to 19 and
                // the legs y 20 to 31. The right arm is at x 0 to 3, the right leg at x 4 to 7,
                // the left leg at x 8 to 11 and the left arm at x 12 to 15.
                Assert.Equal(head.ToArgb(), front.GetPixel(6, 3).ToArgb());
                Assert.Equal(body.ToArgb(), front.GetPixel(8, 14).ToArgb());
                // a slim skin has arms of three pixels
                Assert.Equal(slim ? 0 : rightArm.ToArgb(), front.GetPixel(0, 14).ToArgb());
                Assert.Equal(rightArm.ToArgb(), front.GetPixel(3, 14).ToArgb());
                Assert.Equal(rightLeg.ToArgb(), front.GetPixel(5, 25).ToArgb());
                // a 64x32 skin draws its left arm and leg from a mirrored copy, which Mono's libgdiplus
                // does not flip after drawing into it (mono/mono#19995): those are checked on 64x64 skins
                if (height == 64) {
                    Assert.Equal(leftArm.ToArgb(), front.GetPixel(12, 14).ToArgb());
                    Assert.Equal(slim ? 0 : leftArm.ToArgb(), front.GetPixel(15, 14).ToArgb());
                    Assert.Equal(leftLeg.ToArgb(), front.GetPixel(9, 25).ToArgb());
                }
            } finally {
                Close(form);
            }
        }
    }
}
