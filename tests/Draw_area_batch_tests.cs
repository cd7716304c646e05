/*
 * Each test runs one drawing string through draw_area_batch and checks the recorded command
 * letters, number slots or text; run_batch also fails any test whose call returns false.
 */
using System.Collections.Generic;
using Xunit;

// Dlgmgr_common.draw_area_batch turns the host's drawing string into calls of a callback; these
// tests record each call, the command letter, a copy of the number slots and the text.
public class Draw_area_batch_tests
{
    private class Draw_call
    {
        public char m_command;
        public double[] m_numbers;
        public string m_text;
    }

    private static List<Draw_call> run_batch(string p_batch)
    {
        List<Draw_call> calls = new List<Draw_call>();
        bool result = Dlgmgr_common.draw_area_batch(p_batch,
            (char p_command, double[] p_number_stack, string p_text) =>
            {
                // Cloned so each record keeps the slots as sent, since slot values carry over
                // between commands.
                calls.Add(new Draw_call { m_command = p_command, m_numbers = (double[])p_number_stack.Clone(), m_text = p_text });
            });
        Assert.True(result);
        return calls;
    }

    [Fact]
    public void numbers_are_read_as_integers_decimals_and_negatives_between_any_separators()
    {
        // R expects: commas, spaces and semicolons all separate numbers, '.25' reads 0.25, '8-'
        // gives -8, lowercase x makes no call, and the last two slots stay 0.
        List<Draw_call> calls = run_batch("X9,9,9R12,3.5 .25;;-7 8-/x10");

        Assert.Equal(2, calls.Count);
        Assert.Equal('R', calls[1].m_command);
        Assert.Equal(new double[] { 12, 3.5, 0.25, -7, -8, 10, 0, 0 }, calls[1].m_numbers);
    }

    [Fact]
    public void quoted_text_unescapes_doubled_quotes_and_stays_until_the_next_text()
    {
        // A gets T's text, which stays current until B's own quoted text.
        List<Draw_call> calls = run_batch("T1,2,3\"say \"\"hi\"\"\"A4,5,6B7,8,9\"next\"");

        Assert.Equal(new[] { 'T', 'A', 'B' }, calls.ConvertAll(p_call => p_call.m_command));
        Assert.Equal("say \"hi\"", calls[0].m_text);
        Assert.Equal("say \"hi\"", calls[1].m_text);
        Assert.Equal("next", calls[2].m_text);
    }

    [Fact]
    public void only_commands_are_sent_the_last_at_the_end_with_earlier_numbers_in_unused_slots()
    {
        // '5,6' precedes any command and yields no call; V leaves C's 3 and -4 in slots 2 and 3.
        List<Draw_call> calls = run_batch("5,6 C1,2,3,-4V9,-8");

        Assert.Equal(2, calls.Count);
        Assert.Equal('C', calls[0].m_command);
        Assert.Equal(new double[] { 1, 2, 3, -4 }, calls[0].m_numbers[0..4]);
        Assert.Equal('V', calls[1].m_command);
        Assert.Equal(new double[] { 9, -8, 3, -4 }, calls[1].m_numbers[0..4]);
    }
}
