/*
 * Pins the OData filter text that FilterString.Generate writes from C# predicates: operator names,
 * grouping, member paths, captured values, renames and literal quoting, plus AndAlso. With the
 * second argument true, each name segment starts lowercase; with false, it keeps the C# casing.
 */
using Syvivio.Platform.Api.Client.Expressions;
using Syvivio.Platform.Api.Client.Models.Api.V3;
using Xunit;

public class FilterStringTests
{
    [Fact]
    public void Comparisons_become_odata_operators()
    {
        Assert.Equal("id eq 1", FilterString.Generate<AccountV3>(a => a.Id == 1, true));
        Assert.Equal("id ne 1", FilterString.Generate<AccountV3>(a => a.Id != 1, true));
        Assert.Equal("creditLimit gt 2.5", FilterString.Generate<AccountV3>(a => a.CreditLimit > 2.5, true));
        Assert.Equal("id ge 1", FilterString.Generate<AccountV3>(a => a.Id >= 1, true));
        Assert.Equal("id lt 1", FilterString.Generate<AccountV3>(a => a.Id < 1, true));
        Assert.Equal("id le 1", FilterString.Generate<AccountV3>(a => a.Id <= 1, true));
    }

    [Fact]
    public void And_or_not_keep_their_grouping()
    {
        // Each side of and/or is wrapped in parentheses. A negated bare boolean becomes not
        // (field), with no eq true added.
        Assert.Equal("(id eq 1) or ((taxable eq true) and (not (orderingEnabled)))",
            FilterString.Generate<AccountV3>(a => a.Id == 1 || (a.Taxable == true && !a.OrderingEnabled), true));
    }

    [Fact]
    public void Captured_values_member_paths_and_renames()
    {
        var billTo = new BillToAccount { Id = 7 };
        // The captured billTo.Id is written as its value 7, and the nested member path is joined
        // with '/'.
        Assert.Equal("billToAccount/id eq 7", FilterString.Generate<AccountV3>(a => a.BillToAccount.Id == billTo.Id, true));
        Assert.Equal("BillToAccount/Id eq 7", FilterString.Generate<AccountV3>(a => a.BillToAccount.Id == billTo.Id, false));
        var toReplace = new Dictionary<string, string> { { "BillToAccount.Id", "billToAccountId" } };
        // The rename map is keyed by the dotted C# path and replaces that whole path.
        Assert.Equal("billToAccountId eq 7", FilterString.Generate<AccountV3>(a => a.BillToAccount.Id == 7, true, toReplace));
        // For AccountDto the expected name is CreaditLimitAmount, with its capital kept even
        // though the flag is true.
        Assert.Equal("CreaditLimitAmount ge 300", FilterString.Generate<Syvivio.Platform.Api.Client.Models.Api.AccountDto>(a => a.CreditLimitAmount >= 300, true));
    }

    [Fact]
    public void Literals_are_quoted_as_odata_wants()
    {
        var name = "O'Brien";
        // A quote inside a text literal is doubled, so O'Brien becomes 'O''Brien'. An enum value
        // is written as its quoted member name.
        Assert.Equal("name eq 'O''Brien'", FilterString.Generate<AccountV3>(a => a.Name == name, true));
        Assert.Equal("name eq null", FilterString.Generate<AccountV3>(a => a.Name == null, true));
        Assert.Equal("noteType eq 'DisplayOnDueInvoices'", FilterString.Generate<AccountV3>(a => a.NoteType == NoteType.DisplayOnDueInvoices, true));
    }

    [Fact]
    public void AndAlso_joins_predicates_with_other_parameters()
    {
        // The two lambdas use different parameter names. The joined expression still compiles, and
        // for Id 2 and Name Acme it returns true.
        var both = FilterString.AndAlso<AccountV3>(a => a.Id > 1, b => b.Name == "Acme");
        Assert.Equal("(id gt 1) and (name eq 'Acme')", FilterString.Generate(both, true));
        Assert.True(both.Compile()(new AccountV3 { Id = 2, Name = "Acme" }));
    }
}
